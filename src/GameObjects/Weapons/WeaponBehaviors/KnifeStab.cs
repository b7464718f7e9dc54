/*
 * A knife's trigger collider damages enemy hitboxes it enters, announcing each hit through a
 * static event before the damage lands and the stab sound plays.
 */
using UnityEngine;

public class KnifeStab : MonoBehaviour
{
    private WeaponStats weaponStats;

    public delegate void knifeHit(GameObject hit);
    public static event knifeHit onKnifeHit;

    // Start is called before the first frame update
    void Start()
    {
        // Found on this object or a parent; its damage value is read on every hit.
        weaponStats = transform.GetComponentInParent<WeaponStats>();
        //ignore collision with player
        Physics2D.IgnoreCollision(PlayerStats.playerStats.player.GetComponent<Collider2D>(), GetComponent<Collider2D>());
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "EnemyHitbox")
        {
            onKnifeHit?.Invoke(collision.gameObject);
            collision.GetComponentInParent<EntityStats>().DealDamage(weaponStats.damage);
            AudioManager.audioManager.playOneSound("Stab");
        }
    }
}
