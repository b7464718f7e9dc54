/*
 * Holds the upgrade table for the pistol character's armor track. It pairs ten battery costs by
 * index with health, armor, explosion-aura and poison-aura effects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PCharArmor : MySingleton<PCharArmor>
{
    public override void Start()
    {
        base.Start();
        // Costs are indexed by upgrade level, so the third buy (index 2) costs 3 batteries for the
        // first armor bonus.
        costs = new List<int>{1, 2, 3, 2, 4, 4, 5, 6, 5, 8};

        upgradesList = new List<EquipmentUpgrades>
        {
            new AddHealth(20f, costs[0]),
            new AddHealth(30f, costs[1]),//Health Up!
            new AddArmor(.1f, costs[2]),
            new AddHealth(50f, costs[3]),
            new ExplosionAura(costs[4], 2, 2.5f, 0.05f),
            new AddArmor(.15f, costs[5]),
            new AddHealth(100f, costs[6]),
            new PoisonAura(costs[7], 5f, 5f, 0.5f),
            new AddArmor(.3f, costs[8]),
            new PoisonAura(costs[9], 10f, 7f, 0.5f)
        };
    }

}
