/*
 * Drives an upgrade row whose child images are nodes: each upgrade spends one battery, raises
 * statLevel and fills that many nodes, up to the child count.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FillUpgradeUI : MonoBehaviour
{
    private PlayerStats playerStats;
    public int statLevel;

    public Sprite openNode;
    public Sprite filledNode;


    // Start is called before the first frame update
    void Start()
    {
        playerStats = PlayerStats.playerStats;

    }

    public void upgrade()
    {
        print(statLevel);
        // With 3 children, statLevel 2 passes and becomes 3; at 3 it stops, so GetChild indexes
        // stay in range.
        if (PlayerStats.playerStats.batteries > 0 && statLevel < transform.childCount)
        {
            PlayerStats.playerStats.gainBatteries(-1);
            statLevel++;
            updateUpgradeNodes(statLevel);
            
        }
    }

    public void updateUpgradeNodes(int nodeLevel)
    {
        for (int i = 0; i < nodeLevel; i++)
        {
            gameObject.transform.GetChild(i).GetComponent<Image>().sprite = filledNode;
        }
    }
}
