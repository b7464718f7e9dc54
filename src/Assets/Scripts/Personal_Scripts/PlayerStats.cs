/*
 * Keeps one persistent player-state object alive across scene loads, holding health, armor,
 * currencies, movement tuning and references to HUD widgets, weapons and cameras. Awake decides
 * which instance survives: the first one, or the newest one when scene 2 loads, which replaces the
 * old one; any other copy destroys itself. OnSceneLoad finds the player, weapons, reload slider
 * and cameras again in each new scene, and destroys the singleton when a scene with build index
 * below 2 loads. Damage goes through DealDamage or DirectDamage, then refreshes the health UI and
 * runs CheckDeath, which freezes time and shows the death menu. The room methods walk the current
 * gameRoom's layout to activate the next enemy wave or mark the room complete.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.EventSystems;


public class PlayerStats : MonoBehaviour
{
    //-------Player Stats-------
    public static PlayerStats playerStats;

    /// <summary>
    /// Static, so it is shared by every instance; getWeapon and Start read it to pick the weapon
    /// and the starting armor.
    /// </summary>
    public static Characters whichChar;

    public GameObject knife;

    public GameObject pistol;

    public GameObject upgradesHolder;
    
    public AudioManager audioManager;

    public TextMeshProUGUI healthText;
    public TextMeshProUGUI coinText;
    public TextMeshProUGUI batteryText;

    public Slider healthSlider;
    public Slider reloadSlider;
    public Slider bossHealthSlider;

    public TextMeshProUGUI activeAmmoText;
    public TextMeshProUGUI maxAmmoText;

    [HideInInspector] public GameObject player;
    [HideInInspector] public Camera mainCam;
    [HideInInspector] public Camera miniCam;
    
    public float maxHealth;

    public float health;
    public bool invuln;
    /// <summary>
    /// Seconds of invulnerability that each accepted DealDamage hit starts.
    /// </summary>
    public float iTime = 10f;

    float maxAmmo;

    /// <summary>
    /// Fraction of incoming damage removed by DealDamage; 0.3 turns a 10-damage hit into 7.
    /// </summary>
    public float armor;

    public float dashRange = 3f;
    public float speed = 3f;
    public float dashCD = .5f;
    public float dashSpeed = 10f;
    public delegate void tookDamage(float damage, GameObject giver);
    /// <summary>
    /// Raised with the armor-reduced damage and its source; being static, subscribers need no
    /// instance reference.
    /// </summary>
    public static event tookDamage onHit;

    [HideInInspector] public GameObject gameRoom; 

    public int coins = 0;
    public int batteries = 0;

    public GameObject upgradeMenu;

    public GameObject deathMenu;
    
    public GameObject pauseMenu;

    public GameObject bossBar;

    public TextMeshProUGUI damageStatText;
    public TextMeshProUGUI reloadStatText;
    public TextMeshProUGUI fireRateText;
    public TextMeshProUGUI armorStatText;
    public TextMeshProUGUI speedStatText;
    public TextMeshProUGUI rangeStatText;

    public TextMeshProUGUI descriptionText;

    

    public List<float> levelDiffMult = new List<float> { 1f, 1.5f, 2f };
    //-------------------------------

    

    private void Awake()
    {
        if(playerStats == null)
        {
            print("First time");

            playerStats = this;
        }
        else if(SceneManager.GetActiveScene().buildIndex == 2)
        {
            print("Starting Run");
            // Destroys the previous run's object at once, so the new run starts with fresh stats;
            // its OnDestroy drops its scene-load handler.
            DestroyImmediate(playerStats.gameObject);

            playerStats = this;
        }
        else
        {
            print("In Run");
            // The return stops the duplicate from being kept across loads or subscribing to
            // sceneLoaded.
            DestroyImmediate(gameObject);
            return;
        }
        

        DontDestroyOnLoad(playerStats);
        player = GameObject.FindGameObjectWithTag("Player");
        knife = player.transform.Find("Knife").gameObject;
        pistol = player.transform.Find("Gun").gameObject;
        reloadSlider = player.transform.Find("ReloadCanvas").Find("ReloadSlider").GetComponent<Slider>();

        // Matched by the unsubscribe in OnDestroy, so a destroyed instance is never called on a
        // later load.
        SceneManager.sceneLoaded += OnSceneLoad;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoad;
    }

    void OnSceneLoad(Scene scene, LoadSceneMode mode)
    {
        

        // Loading a scene with build index 0 or 1 ends the run by removing the singleton.
        if(scene.buildIndex < 2)
        {
            
            if(playerStats != null)
            { 
                DestroyImmediate(playerStats.gameObject);

            }


            
        }

        // After DestroyImmediate, Unity's overloaded == treats the destroyed object as null, so
        // the lookups below are skipped.
        if (playerStats != null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
            knife = player.transform.Find("Knife").gameObject;
            pistol = player.transform.Find("Gun").gameObject;
            reloadSlider = player.transform.Find("ReloadCanvas").Find("ReloadSlider").GetComponent<Slider>();
            upgradesHolder = GameObject.FindGameObjectWithTag("UpgradesHolder");

            if (GameObject.Find("CameraHolder") != null)
            {
                mainCam = GameObject.Find("CameraHolder").transform.Find("Main Camera").GetComponent<Camera>();
                miniCam = GameObject.Find("MinimapCamera").GetComponent<Camera>();
            }
            

        }
    }

    // Start is called before the first frame update
    void Start()
    {
        PlayerMenus.openMenu = PlayerMenus.menus.NONE;
        // Every new instance starts at full health.
        health = maxHealth;
        updateHealthBar();
        updateCurrencyUI();
        if(whichChar == Characters.KNIFE)
        {
            // The knife character gets 30% damage reduction.
            armor = 0.3f;
        }
        if (GameObject.Find("CameraHolder").transform.Find("Main Camera").GetComponent<Camera>() != null)
        {
            mainCam = GameObject.Find("CameraHolder").transform.Find("Main Camera").GetComponent<Camera>();
            miniCam = GameObject.Find("MinimapCamera").GetComponent<Camera>();
        }
        
        audioManager = AudioManager.audioManager;
    }


    //-------Player Health--------
    public void DirectDamage(float damage)
    {
        // Bypasses armor, invulnerability, the onHit event and iFrames.
        health -= damage;
        AudioManager.audioManager.playSound("Ouch");
        if (health < 0f)
        {
            health = 0f;
        }
        updateHealthBar();
        CheckDeath();
    }

    public void DealDamage(float damage, GameObject giver)
    {
        if(invuln == false)
        {
            // Example: damage 20 with armor 0.3 gives 20 * 0.7 = 14.
            damage = damage * (1 - armor);
            health -= damage;
            audioManager.playSound("Ouch");
            onHit?.Invoke(damage, giver);
            if (health < 0f)
            {
                health = 0f;
            }
            updateHealthBar();
            CheckDeath();
            // Hits that arrive while invuln is true are ignored completely, with no sound or
            // event.
            StartCoroutine(iFrames(iTime));
        }
        

    }

    public IEnumerator iFrames(float invulTime)
    {
        invuln = true;
        // Darkens the sprite by 0.5 per color channel; the same amount is added back when the
        // timer ends.
        player.GetComponent<SpriteRenderer>().color -= new Color(0.5f, 0.5f, 0.5f, 0f);
        yield return new WaitForSeconds(invulTime);
        // If the player was destroyed on death, the tint is not restored and invuln stays true.
        if(player != null)
        {
            player.GetComponent<SpriteRenderer>().color += new Color(0.5f, 0.5f, 0.5f, 0f);
            invuln = false;
        }
        
       
        
    }

    void updateHealthBar()
    {
        // The slider takes a fraction, for example 35 / 50 = 0.7.
        healthSlider.value = health / maxHealth;
        updateHealthText();
    }

    void updateHealthText()
    {
        // Rounds up, so 0.2 health still shows as 1 while the player is alive.
        healthText.text = Mathf.Ceil(health).ToString() + "/" + Mathf.Ceil(maxHealth).ToString();
    }

    void CheckDeath()
    {
        if(health <= 0)
        {
            health = 0;
            Destroy(player);
            foreach (Sound s in audioManager.sounds)
            {
                s.source.Stop();
            }
            // Setting timeScale to 0 pauses scaled-time code such as the WaitForSeconds in
            // iFrames.
            Time.timeScale = 0;
            activatePauseMenu(false);
            activateUpgradeMenu(false);
            activateDeathMenu(true);
            PlayerMenus.openMenu = PlayerMenus.menus.DEATH;
        }
    }

    public void addMaxHealth(float amount)
    {
        // Healing by the same amount keeps the gap to maximum health; 40/50 plus 10 becomes 50/60.
        maxHealth += amount;
        HealCharacter(amount);
    }

    public void HealCharacter(float heal)
    {
        health += heal;
        // Clamps health to maxHealth, so a large heal cannot overfill the bar.
        CheckOverheal();
        updateHealthBar();
    }

    void CheckOverheal()
    {
        if(health > maxHealth)
        {
            health = maxHealth; 
        }
    }
    //---------------------

    //-------Currencies--------

    public void gainCoins(int amount)
    {
        coins += amount;
        updateCurrencyUI();
    }

    public void gainBatteries(int amount)
    {
        batteries += amount;
        updateCurrencyUI();
    }

    public void updateCurrencyUI()
    {
        coinText.text = coins.ToString();
        batteryText.text = batteries.ToString();
    }

    //--------------------------

    //-------Ammo---------------

    public void updateAmmoCount(int ammoCount, int maxAmount)
    {
        // Draws filled and empty slots, for example ammoCount 2 of 5 gives "II..."; ammoCount must
        // be between 0 and maxAmount.
        activeAmmoText.text = new string('I', ammoCount) + new string('.', maxAmount - ammoCount); ;
    }

    public void updateMaxAmmoCount(int maxAmount)
    {
        maxAmmoText.text = new string('I', maxAmount);
    }
    //-------------------------

    //-------Bossbar-------

    public void updateBossBar(float progress)
    {
        bossHealthSlider.value = progress;
    }

    //---------------------

    public void updateReload(float progress)
    {
        reloadSlider.value = progress;
    }

    public void updateStatText()
    {
        // Needs whichChar to be KNIFE or PISTOL, because getWeapon returns null for any other
        // value.
        WeaponStats weaponStats = getWeapon().GetComponent<WeaponStats>();
        damageStatText.text = weaponStats.damage.ToString();
        reloadStatText.text = weaponStats.reloadCD.ToString();
        fireRateText.text = weaponStats.fireRate.ToString();
        // Shown as a percentage, so 0.3 displays as 30.
        armorStatText.text = (armor * 100) .ToString();
        speedStatText.text = speed.ToString();
        rangeStatText.text = weaponStats.range.ToString();

    }

    public void setReloadActive(bool on)
    {
        reloadSlider.gameObject.SetActive(on);
    }

    public GameObject getWeapon()
    {
       if(whichChar == Characters.KNIFE)
        {
            return knife;
        }
       else if(whichChar == Characters.PISTOL)
        {
            return pistol;
        }
       return null;
    }

    

    public bool checkIfCleared()
    {
        // Each child of the room's "Enemies In Layout" object is one wave holder.
        GameObject enemyLayout = GetChildByTag.FindGameObjectInChildWithTag(GetChildByTag.FindGameObjectInChildWithTag(gameRoom, "Layout"), "Enemies In Layout");
        if (enemyLayout.transform.childCount > 0)
        {
            // Activates the first remaining wave, which is the next wave to fight.
            enemyLayout.transform.GetChild(0).gameObject.SetActive(true);
            
            return false;
        }
        else
        {
            // Records completion both in the RoomStats grid at the current coordinates and on the
            // room's own GameRoom component.
            RoomStats.roomStats.setRoomComp(RoomStats.roomStats.currX, RoomStats.roomStats.currY);
            gameRoom.GetComponent<GameRoom>().isCompleted = true;


            return true;

        }
    }

    public void checkIfWaveClear()
    {
        GameObject enemyLayout = GetChildByTag.FindGameObjectInChildWithTag(GetChildByTag.FindGameObjectInChildWithTag(gameRoom, "Layout"), "Enemies In Layout");
        GameObject enemyWaveHolder = enemyLayout.transform.GetChild(0).gameObject;
        if (enemyWaveHolder.transform.childCount > 0)
        {
            return;
        }
        else
        {
            // Destroy only takes effect at the end of the frame, so the holder is detached first;
            // otherwise checkIfCleared would still count it as a remaining wave.
            enemyWaveHolder.transform.parent = null;
            Destroy(enemyWaveHolder);
            checkIfCleared();
        }
    }

    public void activateUpgradeMenu(bool on)
    {
        upgradeMenu.SetActive(on);
    }

    public void activateDeathMenu(bool on)
    {
        deathMenu.SetActive(on);
    }

    public void activatePauseMenu(bool on)
    {
        pauseMenu.SetActive(on);
    }

    public void activateDescription(bool on)
    {
        // Toggles the parent panel, so the text and its background appear and hide together.
        descriptionText.transform.parent.gameObject.SetActive(on);
    }

    public void activateAmmoTab(bool on)
    {
        activeAmmoText.transform.parent.gameObject.SetActive(on);
    }

    public void activateBossBar(bool on)
    {
        bossBar.SetActive(on);
    }

    public void displayDescription(List<string> lineList)
    {
        string lines = "";
        foreach (string line in lineList)
        {
            lines += line;
            lines += "\n";
        }
        // Removes the trailing newline; this requires lineList to be non-empty, because Remove(-1)
        // on an empty string throws.
        lines = lines.Remove(lines.Length - 1);
        descriptionText.SetText(lines);
    }

    public void clearDescription()
    {
        descriptionText.SetText("");
    }
      
}
