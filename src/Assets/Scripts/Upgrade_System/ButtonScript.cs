/*
 * Runs one upgrade track in the upgrade menu. Awake picks the upgrade table that matches the
 * chosen character and this track's type, then hooks the sibling Button so each click tries to buy
 * the next of ten levels. A successful buy spends batteries through that table, raises
 * upgradeLevel and fills that many node images among this object's children.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ButtonScript : MonoBehaviour
{
    public Button upgradeButton;
    public int upgradeLevel = 0;
    public GameObject upgradeHolder;
    [HideInInspector]
    public UpgradeStats upgrades;
    public enum whichUpgrade{BOOTS, ARMOR, WEAPON}
    public whichUpgrade upgradeType;
    public Sprite filledNode;
    public Sprite emptyNode;

    private void Awake()
    {
        if(PlayerStats.whichChar == Characters.PISTOL)
        {
            if(upgradeType == whichUpgrade.WEAPON)
            {
                upgrades = PCharWeapon.Instance;
            }
            else if(upgradeType == whichUpgrade.BOOTS)
            {
                upgrades = PCharBoots.Instance;
            }
            else if(upgradeType == whichUpgrade.ARMOR)
            {
                upgrades = PCharArmor.Instance;
            }
        }

        else if(PlayerStats.whichChar == Characters.KNIFE)
        {
            if(upgradeType == whichUpgrade.WEAPON)
            {
                upgrades = KCharWeapon.Instance;
            }
            else if(upgradeType == whichUpgrade.BOOTS)
            {
                upgrades = KCharBoots.Instance;
            }
            else if(upgradeType == whichUpgrade.ARMOR)
            {
                upgrades = KCharArmor.Instance;
            }
        }
        
        // The search starts from the parent, so the button is a sibling of this node row. Any
        // button set in the Inspector is overwritten here.
        upgradeButton = GetChildByTag.FindGameObjectInChildWithTag(transform.parent.gameObject, "Button").GetComponent<Button>();
        upgradeButton.onClick.AddListener(upgradeStat);
    }

    public void upgradeStat()
    {
        // The level doubles as the next table index: at level 3 a click buys entry 3, then the
        // level becomes 4.
        if(upgradeLevel < 10)
        {
            if(upgrades.canUpgrade(upgradeLevel))
            {
                //do Upgrade
                upgrades.doUpgrade(upgradeLevel);
                upgradeLevel += 1;
                updateUpgradeNodes(upgradeLevel);
            }
        }
    }

    public void updateUpgradeNodes(int nodeLevel)
    {
        for(int x = 0; x < nodeLevel; x++)
        {
            this.gameObject.transform.GetChild(x).GetComponent<Image>().sprite = filledNode;
        }

        
    }
}
