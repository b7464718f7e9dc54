/*
 * Holds the upgrade table for the knife character's weapon track. Each of the ten effects (damage,
 * length, poison, bullet disintegration) takes its price from the costs entry at the same index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class KCharWeapon : MySingleton<KCharWeapon>
{
    public override void Start()
    {
        base.Start();
        costs = new List<int>{1, 2, 2, 2, 5, 4, 6, 5, 5, 10};

        upgradesList = new List<EquipmentUpgrades>
        {
            new AddDamage(5f, costs[0]),
            new AddLength(5f, costs[1]),
            new AddDamage(5, costs[2]),
            new AddLength(5, costs[3]),
            new KnifePoison(costs[4]),
            new AddDamage(10f, costs[5]),
            new BulletDisintegrate(costs[6]),
            new AddDamage(10f, costs[7]),
            new AddDamage(15, costs[8]),
            new AddLength(100, costs[9])
        };
    }

}
