/*
 * Gives the player coins or batteries when the player's hitbox touches this pickup, then removes
 * it; pickupGain sets how many.
 */
using UnityEngine;

public class CurrencyPickup : MonoBehaviour
{
    public enum pickUpObject
    {
        COIN,
        BATTERY
    }

    public pickUpObject currObj;
    public int pickupGain;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "PlayerHitbox")
        {
            if(currObj == pickUpObject.COIN)
            {
                // The coin sound starts only if it is not already playing, so grabbing several
                // coins at once does not restart it.
                if(!AudioManager.audioManager.findSound("Coin").source.isPlaying)
                {
                    AudioManager.audioManager.playSound("Coin");
                }
                PlayerStats.playerStats.gainCoins(pickupGain);
            } 
            else if(currObj == pickUpObject.BATTERY)
            {
                PlayerStats.playerStats.gainBatteries(pickupGain);
            }
            // Either kind of pickup is destroyed once it is collected.
            Destroy(gameObject);
        }
    }
}
