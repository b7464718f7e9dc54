/*
 * Checks, in seed 6 levels, that E toggles the upgrade menu and Escape the pause menu, each one
 * stopping time, and that the pause menu's restart and main menu buttons reset the run or leave
 * it.
 */
using Xunit;

public class LevelMenuTests
{
    [Fact]
    public void EOpensTheUpgradeMenuAndEscapeThePauseMenuStoppingTimeAndTheWalk()
    {
        // E and Escape pressed in the same step leave no menu open and time running.
        string output = Play.Run("click StartGame\nclick startPistol\nframes 30\npress E\npress Escape\nscreen\n"
            + "frames 30\nhold D\nframes 5\npress E\nscreen\nframes 5\npress Escape\nscreen\n"
            + "click openSettings\nslide volumeSlider 0\nclick closeSettings\npress Escape\nframes 2\npress E\npress E\nscreen\n", 6);
        string[] screens = output.Split("> screen");
        Assert.Contains("timeScale 1", screens[1]);
        Assert.DoesNotContain("Menu", screens[1]);
        Assert.Contains("timeScale 0", screens[2]);
        Assert.Contains("panel upgradeMenu", screens[2]);
        Assert.Contains("text speedStatText at (0, 0): 3", screens[2]);
        Assert.Contains("timeScale 0", screens[3]);
        Assert.Contains("panel pauseMenu", screens[3]);
        Assert.DoesNotContain("upgradeMenu", screens[3]);
        // D is still held under the pause menu, yet the walk sound is at volume 0.
        Assert.Contains("sound Walk volume 0\n", screens[3]);
        Assert.Contains("timeScale 1", screens[4]);
        Assert.DoesNotContain("Menu", screens[4]);
        Assert.DoesNotContain("settingsPanel", screens[4]);
    }

    [Fact]
    public void PauseMenuRestartsTheRunAndGoesBackToTheMainMenu()
    {
        // Five batteries are added before pausing so the restart can be seen to reset them to 0.
        string output = Play.Run("click StartGame\nclick startKnife\nframes 60\narrange batteries 5\npress Escape\nscreen\n"
            + "click restart\nframes 60\nscreen\npress Escape\nclick mainMenu\nframes 1\nscreen\n", 6);
        string[] screens = output.Split("> screen");
        Assert.Contains("timeScale 0", screens[1]);
        Assert.Contains("panel pauseMenu", screens[1]);
        Assert.Contains("text batteryText at (0, 0): 5", screens[1]);
        // Starting Run is printed by the restart click, which falls inside this slice.
        Assert.Contains("Starting Run", screens[1]);
        Assert.Contains("scene 2 timeScale 1", screens[2]);
        Assert.Contains("text batteryText at (0, 0): 0", screens[2]);
        Assert.DoesNotContain("pauseMenu", screens[2]);
        Assert.Contains("scene 0 timeScale 1", screens[3]);
        Assert.Contains("button StartGame", screens[3]);
    }
}
