/*
 * Holds the upgrade table for the knife character's boots track. It pairs ten battery costs by
 * index with speed, dash-speed, dodge and creep-walk effects, and base.Start() runs before the
 * lists are built.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class KCharBoots : MySingleton<KCharBoots>
{
    public override void Start()
    {
        base.Start();
        costs = new List<int>{1, 2, 3, 3, 5, 4, 6, 4, 7, 10};

        upgradesList = new List<EquipmentUpgrades>
        {
            new AddSpeed(0.5f, costs[0]),
            new AddSpeed(.5f, costs[1]),
            new AddDashSpeed(1f, costs[2]),
            new AddSpeed(0.7f, costs[3]),
            new InvulDodge(costs[4]),
            new AddDashSpeed(2f, costs[5]),
            new CreepWalk(costs[6], 15f, 3f),
            new AddSpeed(1.5f, costs[7]),
            new CreepWalk(costs[8], 30f, 3f),
            new AddSpeed(10f, costs[9])
        };
    }

}
