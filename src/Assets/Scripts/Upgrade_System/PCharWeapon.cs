/*
 * Holds the upgrade table for the pistol character's weapon track. Its ten effects, ranging from
 * damage and ammo to piercing, bouncing and a final shotgun, each take their price from the costs
 * entry at the same index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PCharWeapon : MySingleton<PCharWeapon>
{
    public override void Start()
    {
        base.Start();
        costs = new List<int>{1, 2, 2, 4, 3, 6, 4, 2, 3, 10};
        upgradesList = new List<EquipmentUpgrades>
        {
            new AddDamage(5f, costs[0]),
            new AddDamage(10f, costs[1]),
            new AddAmmo(10, costs[2]),
            new Piercing(costs[3]),
            new AddReloadSpeed(1f, costs[4]),
            new AddFireRate(.4f, costs[5]),
            new Bouncy(costs[6]),
            new AddRange(5f, costs[7]),
            new AddAccuracy(.3f, costs[8]),
            new Shotgun(costs[9])
        };
    }

}
