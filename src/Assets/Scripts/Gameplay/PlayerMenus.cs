/*
 * Turns E and Escape presses into a small menu state machine kept in openMenu, asking PlayerStats
 * to show or hide the upgrade, description and pause panels. Opening a menu sets Time.timeScale to
 * 0 and closing it sets it back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlayerMenus : MonoBehaviour
{
    public enum menus
    {
        NONE,
        UPGRADE,
        PAUSE,
        DEATH
    }

    public PlayerStats playerStats;
    /// <summary>
    /// Static, so every instance shares it and it keeps its value across scene loads.
    /// </summary>
    public static menus openMenu;


    // Start is called before the first frame update
    void Start()
    {
        playerStats = PlayerStats.playerStats;
    }

    // Update is called once per frame
    void Update()
    {
        // Key presses are ignored during the first second after a scene loads.
        if (Time.timeSinceLevelLoad > 1f)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                if (openMenu == menus.NONE)
                {
                    openMenu = menus.UPGRADE;
                    playerStats.activateUpgradeMenu(true);
                    playerStats.updateStatText();
                    Time.timeScale = 0;
                    // At time scale 0, FixedUpdate stops running, so PlayerMovement can no longer
                    // stop the walk sound itself; it is stopped here instead.
                    AudioManager.audioManager.stopSound("Walk");
                }
                else if (openMenu == menus.UPGRADE)
                {
                    openMenu = menus.NONE;
                    playerStats.activateUpgradeMenu(false);
                    playerStats.activateDescription(false);
                    Time.timeScale = 1;
                }
            } 
            else if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (openMenu == menus.NONE)
                {
                    openMenu = menus.PAUSE;
                    playerStats.activatePauseMenu(true);
                    Time.timeScale = 0;
                    AudioManager.audioManager.stopSound("Walk");
                }
                else if (openMenu == menus.UPGRADE)
                {
                    // Escape from the upgrade menu switches straight to pause, closing the upgrade
                    // panel and its description first. E does nothing while paused, and neither
                    // key acts in DEATH.
                    playerStats.activateUpgradeMenu(false);
                    playerStats.activateDescription(false);
                    openMenu = menus.PAUSE;
                    playerStats.activatePauseMenu(true);
                    Time.timeScale = 0;
                    AudioManager.audioManager.stopSound("Walk");
                }
                else if (openMenu == menus.PAUSE)
                {
                    openMenu = menus.NONE;
                    playerStats.activatePauseMenu(false);
                    Time.timeScale = 1;
                }
            }
        }
    }
}
