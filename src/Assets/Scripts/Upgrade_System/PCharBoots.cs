/*
 * Holds the upgrade table for the pistol character's boots track. It pairs ten battery costs by
 * index with speed, dash-speed, dodge and creep-walk effects, and base.Start() runs before the
 * lists are built.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PCharBoots : MySingleton<PCharBoots>
{
    public override void Start()
    {
        base.Start();
        costs = new List<int>{1, 2, 2, 3, 4, 3, 6, 3, 6, 10};

        upgradesList = new List<EquipmentUpgrades>
        {
            new AddSpeed(0.5f, costs[0]),
            new AddSpeed(.5f, costs[1]),
            new AddDashSpeed(2f, costs[2]),
            new AddSpeed(1f, costs[3]),
            new InvulDodge(costs[4]),
            new AddDashSpeed(5f, costs[5]),
            new CreepWalk(costs[6], 10f, 3f),
            new AddSpeed(2f, costs[7]),
            new CreepWalk(costs[8], 20f, 3f),
            new AddSpeed(10f, costs[9])
        };
    }

}
