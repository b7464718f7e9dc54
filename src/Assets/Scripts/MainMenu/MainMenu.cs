/*
 * Drives the title screen: it starts the menu music if it is not already playing, shows and hides
 * the panels, keeps the volume slider and AudioManager's master volume in step, and starts the
 * game in scene 2 with the chosen character.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public GameObject settingsPanel;
    public GameObject startPanel;
    public GameObject instructionsPanel;

    public Slider volumeSlider;

    // Start is called before the first frame update
    private void Start()
    {
        if(!AudioManager.audioManager.findSound("MenuMusic").source.isPlaying)
        {
            AudioManager.audioManager.playSound("MenuMusic");
        }

        SceneManager.activeSceneChanged += changedScene;
        volumeSlider.value = AudioManager.audioManager.masterVolume;
    }

    /// <summary>
    /// Stops the menu music on the first change of active scene, then unsubscribes, so it runs once
    /// for each Start.
    /// </summary>
    private void changedScene(Scene current, Scene next)
    {
        AudioManager.audioManager.stopSound("MenuMusic");
        SceneManager.activeSceneChanged -= changedScene;
    }

    public void gotoCredits()
    {
        SceneManager.LoadScene(1);
    }

    public void updateVolume()
    {
        AudioManager.audioManager.changeVolume(volumeSlider.value);
    }

    public void StartGame()
    {
        startPanel.SetActive(true);
    }

    public void closeStart()
    {
        startPanel.SetActive(false);
    }
    private void gameStartActually()
    {
        SceneManager.LoadScene(2);
    }

    public void startKnife()
    {
        gameStartActually();
        // whichChar is static, so the choice outlives the scene load and is read by PlayerMovement
        // when it starts.
        PlayerStats.whichChar = Characters.KNIFE;
    }

    public void startPistol()
    {
        gameStartActually();
        PlayerStats.whichChar = Characters.PISTOL;
    }

    public void OpenSettings()
    {
        settingsPanel.SetActive(true);
    }

    public void CloseSettings()
    {
        settingsPanel.SetActive(false);
    }

    public void OpenInstructions()
    {
        instructionsPanel.SetActive(true);
    }

    public void CloseInstructions()
    {
        instructionsPanel.SetActive(false);
    }

    public void ExitGame()
    {
        // Application.Quit has no effect in the editor; the log shows that the call was reached.
        Application.Quit();
        Debug.Log("Quitting");
    }
}
