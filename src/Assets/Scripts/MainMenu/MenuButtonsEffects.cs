/*
 * Backs the buttons on in-game menus. It restarts at scene 2 or returns to scene 0, toggles the
 * settings panel and sets the volume.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuButtonsEffects : MonoBehaviour
{
    public Slider volumeSlider;

    public GameObject settingsPanel;
    // Start is called before the first frame update
    void Start()
    {
        // The volume sync is skipped when either the AudioManager or the slider is missing.
        if(AudioManager.audioManager != null && volumeSlider != null)
        {
            volumeSlider.value = AudioManager.audioManager.masterVolume;
        }
    }

    public void restart()
    {
        // Both loads reset Time.timeScale to 1 because opening a menu sets it to 0.
        Time.timeScale = 1;
        SceneManager.LoadScene(2);
    }

    public void mainMenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    public void openSettings()
    {
        settingsPanel.SetActive(true);
    }

    public void closeSettings()
    {
        settingsPanel.SetActive(false);
    }

    public void updateVolume()
    {
        AudioManager.audioManager.changeVolume(volumeSlider.value);
    }
}
