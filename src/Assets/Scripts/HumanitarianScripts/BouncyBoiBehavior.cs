/*
 * Handles contact damage with poison. Entering the player hitbox adds a PlayerPoison component
 * with length 2, tick delay 0.5 and strength 3. While the hitbox stays inside, the trigger deals
 * damage and destroys one PlayerPoison if present. Sounds play on collisions and on destruction.
 */
using UnityEngine;

public class BouncyBoiBehavior : MonoBehaviour
{
    public float damage;

    void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.tag == "PlayerHitbox")
        {
            PlayerStats.playerStats.DealDamage(damage, gameObject);

            // Only the first PlayerPoison found is removed, so components added by repeated
            // entries may remain.
            if (PlayerStats.playerStats.player.GetComponent<PlayerPoison>())
            {
                Destroy(PlayerStats.playerStats.player.GetComponent<PlayerPoison>());
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "PlayerHitbox")
        {
            var poison = PlayerStats.playerStats.player.AddComponent<PlayerPoison>();
            poison.length = 2;
            poison.tickDelay = 0.5f;
            poison.strength = 3;
        }
    }


    void OnCollisionEnter2D(Collision2D collision)
    {
        AudioManager.audioManager.playOneSound("Bounce");
    }

    void OnDestroy()
    {
        AudioManager.audioManager.playOneSound("Deflate");
    }
}
