/*
 * Registers the five scene builders with the engine, where their order fixes the build index, and
 * builds the main menu and credits scenes; the three levels all use Level.Build.
 */
using System.Linq;
using UnityEngine;
using static Build;

// The scenes as the Unity project holds them, built in code with only what the scripts look up:
// 0 main menu, 1 credits, 2 to 4 the three levels (see Level.cs).
public static class Scenes
{
    /// <summary>
    /// Index 0 must be the main menu, because Program loads scene 0 first. Registering Level.Build
    /// three times gives it the indices 2, 3 and 4.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene(MainMenuScene);
        Engine.AddScene(CreditsScene);
        Engine.AddScene(Level.Build);
        Engine.AddScene(Level.Build);
        Engine.AddScene(Level.Build);
    }

    /// <summary>
    /// Each entry is a name, a volume, a loop flag and a clip length; MainMenuScene turns them into
    /// Sound entries with pitch 1.
    /// </summary>
    static readonly (string name, float volume, bool loop, float length)[] sounds =
    {
        ("MenuMusic", 0.5f, true, 60), ("Walk", 0.4f, true, 1), ("Woosh", 0.6f, false, 0.3f), ("Ouch", 0.8f, false, 0.3f),
        ("Coin", 0.5f, false, 0.2f), ("Reload", 0.6f, false, 0.5f), ("Gunshot", 0.5f, false, 0.2f), ("Stab", 0.6f, false, 0.2f),
        ("EnemyDeath", 0.6f, false, 0.4f), ("Bounce", 0.4f, false, 0.2f), ("Deflate", 0.5f, false, 0.4f),
        ("Electric", 0.5f, false, 0.4f), ("Roar", 0.8f, false, 1), ("Twang", 0.5f, false, 0.3f)
    };

    static void MainMenuScene()
    {
        Add<AudioManager>(Obj("AudioManager"), a =>
        {
            a.sounds = sounds.Select(s => new Sound { name = s.name, clip = new AudioClip(s.name, s.length), volume = s.volume, pitch = 1, loop = s.loop }).ToArray();
            // Each of these names matches an entry in sounds.
            a.enemySounds = new[] { "EnemyDeath", "Bounce", "Deflate", "Electric", "Roar", "Twang" };
        });
        Transform canvas = Ui("Canvas", null).transform;
        // The MainMenu script sits on its own UI object. Every button and the volume slider call
        // its methods by name, and the three panels start inactive.
        MainMenu menu = Add<MainMenu>(Ui("MainMenu", canvas));
        Text("title", canvas, "Roguelike");
        Button("StartGame", canvas, menu, "StartGame");
        Button("OpenSettings", canvas, menu, "OpenSettings");
        Button("OpenInstructions", canvas, menu, "OpenInstructions");
        Button("gotoCredits", canvas, menu, "gotoCredits");
        Button("ExitGame", canvas, menu, "ExitGame");
        menu.startPanel = Ui("startPanel", canvas, false);
        Button("startKnife", menu.startPanel.transform, menu, "startKnife");
        Button("startPistol", menu.startPanel.transform, menu, "startPistol");
        Button("closeStart", menu.startPanel.transform, menu, "closeStart");
        menu.settingsPanel = Ui("settingsPanel", canvas, false);
        menu.volumeSlider = Slider("volumeSlider", menu.settingsPanel.transform, menu, "updateVolume");
        Button("CloseSettings", menu.settingsPanel.transform, menu, "CloseSettings");
        menu.instructionsPanel = Ui("instructionsPanel", canvas, false);
        Text("instructions", menu.instructionsPanel.transform, "WASD move, mouse aims, left button fires, right button dashes, R reloads, E upgrades, Escape pauses");
        Button("CloseInstructions", menu.instructionsPanel.transform, menu, "CloseInstructions");
    }

    static void CreditsScene()
    {
        Transform canvas = Ui("Canvas", null).transform;
        GameObject credits = Ui("Credits", canvas);
        Add<ScrollCredits>(credits, s => s.speed = 100);
        string[] lines = { "CREDITS", "Programming", "Art", "Sound", "Thanks for playing!" };
        for (int i = 0; i < lines.Length; i++)
        {
            // Each line sits 60 lower than the one before, so line1 is at y -60 and line5 at -300,
            // with ScrollCredits on their parent at speed 100.
            Text("line" + (i + 1), credits.transform, lines[i]).transform.localPosition = new Vector3(0, -60 * (i + 1));
        }
    }
}
