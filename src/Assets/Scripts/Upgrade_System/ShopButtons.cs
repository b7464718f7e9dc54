/*
 * Shop buttons that spend coins on a fixed cost shown in costText. Each purchase checks that coins
 * cover the cost, then heals, adds batteries or spawns a bot.
 */
using UnityEngine;
using TMPro;

public class ShopButtons : MonoBehaviour
{
    private PlayerStats playerStats;
    public int cost;
    public TextMeshProUGUI costText;
    
    private void Start()
    {
        playerStats = PlayerStats.playerStats;
        costText.text = cost.ToString();
    }
    public void buyHealth(int amount)
    {
        if(playerStats.coins >= cost)
        {
            playerStats.HealCharacter(amount);
            playerStats.gainCoins(-cost);
        }
    }
    public void buyBatteries(int amount)
    {
        if(playerStats.coins >= cost)
        {
            playerStats.gainBatteries(amount);
            playerStats.gainCoins(-cost);
        }
    }

    /// <summary>
    /// Unlike the other purchases, coins are taken before the bot is spawned as a child of the
    /// player's transform.
    /// </summary>
    public void spawnShootyBot(GameObject shootyBot)
    {
        if(playerStats.coins >= cost)
        {
            playerStats.gainCoins(-cost);
            Instantiate(shootyBot, playerStats.transform);
        }
    }
}
