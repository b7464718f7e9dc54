/*
 * Holds the upgrade table for the knife character's armor track. It has ten battery costs and, at
 * the same index, the effect each level applies: health, armor, an explosion aura and two poison
 * auras.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class KCharArmor : MySingleton<KCharArmor>
{
    public override void Start()
    {
        base.Start();
        costs = new List<int>{1, 2, 4, 3, 3, 3, 3, 6, 4, 4};

        upgradesList = new List<EquipmentUpgrades>
        {
            new AddHealth(20f, costs[0]),
            new AddHealth(30f, costs[1]),
            new ExplosionAura(costs[2], 2, 4f, 0.05f),
            new AddArmor(.1f, costs[3]),
            new AddHealth(100f, costs[4]),
            new AddArmor(.2f, costs[5]),
            new AddHealth(100f, costs[6]),
            new PoisonAura(costs[7], 5f, 5f, 0.5f),
            new AddArmor(.3f, costs[8]),
            new PoisonAura(costs[9], 5f, 7f, 0.5f)
        };
    }
}
