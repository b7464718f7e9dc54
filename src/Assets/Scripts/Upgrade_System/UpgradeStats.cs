/*
 * Base for the upgrade tables. Start caches the player, its weapon and its WeaponStats, and
 * subclasses fill costs and upgradesList, which share indices. canUpgrade compares batteries with
 * a cost, and doUpgrade deducts that cost and applies the matching effect.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UpgradeStats : MonoBehaviour
{
    protected PlayerStats playerStats;
    public GameObject weapon;
    protected WeaponStats weaponStats;
    protected List<int> costs;
    public List<EquipmentUpgrades> upgradesList;
    // Start is called before the first frame update
    public virtual void Start()
    {
        playerStats = PlayerStats.playerStats;
        weapon = PlayerStats.playerStats.getWeapon();
        weaponStats = weapon.GetComponent<WeaponStats>();
    }

    public bool canUpgrade(int whichUpgrade)
    {
        // Equal counts pass, so 3 batteries can pay a cost of 3.
        if(playerStats.batteries >= costs[whichUpgrade])
        {
            return true;
        }
        return false;
    }
    public void doUpgrade(int whichUpgrade)
    {
        playerStats.gainBatteries(-costs[whichUpgrade]);
        upgradesList[whichUpgrade].upgrade();
    }
}
