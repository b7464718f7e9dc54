/*
 * Counts the bullet's range down by elapsed seconds each frame and removes it below zero; enemy
 * hitboxes take damage through the parent's EntityStats, and walls or non-piercing hits destroy
 * it.
 */
using UnityEngine;

public class BulletBehavior : MonoBehaviour
{   
    public WeaponStats weaponStats;
    public float range;
    public float damage;
    public bool canPierce;

    // Update is called once per frame
    void Update()
    {
        range -= Time.deltaTime;

        if (range < 0)
        {
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "EnemyHitbox")
        {
            // Destroy is deferred to the end of the frame, so the damage below still lands.
            if(!canPierce) {
                Destroy(gameObject);
            }
            if(collision.GetComponentInParent<EntityStats>() != null) {
                collision.GetComponentInParent<EntityStats>().DealDamage(damage);
            }
        }
        else if (collision.tag == "Wall")
        {
            Destroy(gameObject);
        }
    }
}
