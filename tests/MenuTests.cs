/*
 * Drives the main menu, credits and quit buttons through Play.Run. It checks the panels, the music
 * volume, which weapon scene 2 starts with and the credit scrolling. It also checks the audio
 * manager's warning on a sound name it does not have.
 */
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenuPlaysMusicOpensPanelsSetsTheVolumeAndStartsAKnifeRun()
    {
        string output = Play.Run("frames 1\nclick StartGame\nclick OpenSettings\nclick OpenInstructions\nscreen\n"
            + "slide volumeSlider 0.5\nclick CloseSettings\nclick CloseInstructions\nclick closeStart\nscreen\n"
            + "click StartGame\nclick startKnife\nframes 3\nhold D\nframes 3\nscreen\n");
        Assert.Contains("sound MenuMusic volume 0.5", output);
        // Slices the output between the first screen and the slide command so only that screen's
        // panels count.
        string panels = output.Substring(output.IndexOf("> screen"), output.IndexOf("> slide") - output.IndexOf("> screen"));
        Assert.Contains("panel startPanel", panels);
        Assert.Contains("panel settingsPanel", panels);
        Assert.Contains("panel instructionsPanel", panels);
        // Between the closeStart click and the startKnife click no printed line contains Panel.
        string closed = output.Substring(output.IndexOf("> click closeStart"), output.IndexOf("> click startKnife") - output.IndexOf("> click closeStart"));
        Assert.DoesNotContain("Panel", closed);
        string level = Play.Last(output);
        Assert.StartsWith("> screen\nscene 2", level.Replace("\r", ""));
        Assert.Contains("object Blade", level);
        Assert.DoesNotContain("object Gun", level);
        Assert.Contains("sound Walk volume 0.2", output);
    }

    [Fact]
    public void StartPistolLoadsTheFirstLevelWithThePistol()
    {
        string level = Play.Last(Play.Run("click StartGame\nclick startPistol\nframes 5\nscreen\n"));
        Assert.Contains("scene 2", level);
        Assert.Contains("object Gun", level);
        Assert.DoesNotContain("object Blade", level);
        Assert.Contains("text maxAmmoText at (0, 0): IIIIII", level);
    }

    [Fact]
    public void ExitGameEndsTheRun()
    {
        string output = Play.Run("click ExitGame\nscreen\n");
        Assert.Contains("Quitting", output);
        // Quitting ends the run before the screen command is read, so no screen is printed.
        Assert.DoesNotContain("> screen", output);
    }

    [Fact]
    public void AudioManagerWarnsOnASoundThatItDoesNotHave()
    {
        string output = Play.Run("frames 1\n");
        System.IO.StringWriter warnings = new System.IO.StringWriter();
        // Output is redirected after the run so only the two calls below are captured; each
        // unknown name prints the warning once, and splitting on it yields one more piece than
        // there are matches.
        UnityEngine.Engine.output = warnings;
        AudioManager.audioManager.playSound("Banana");
        AudioManager.audioManager.stopSound("Banana");
        Assert.Equal(2, warnings.ToString().Split("Warning: Oopsie Woopsie").Length - 1);
    }

    [Fact]
    public void CreditsScrollFasterWhileAKeyIsHeldAndReturnToTheMenu()
    {
        string output = Play.Run("click gotoCredits\nframes 51\nscreen\nhold W\nframes 25\nscreen\nframes 40\nscreen\n");
        string[] screens = output.Split("> screen");
        Assert.Contains("scene 1", screens[1]);
        Assert.Contains("text line1 at (0, 40): CREDITS", screens[1]);
        // Holding W for 25 frames moves line1 from y 40 to 240, 200 units or 8 a frame.
        Assert.Contains("text line1 at (0, 240): CREDITS", screens[2]);
        Assert.Contains("scene 0", screens[3]);
        Assert.Contains("sound MenuMusic", screens[0]);
    }
}
