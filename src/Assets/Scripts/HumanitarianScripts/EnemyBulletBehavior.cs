/*
 * Handles an enemy projectile. range is used as a lifetime in seconds that counts down each frame.
 * The projectile is destroyed when range runs out, when it hits the player hitbox after dealing
 * damage, or when it hits a wall.
 */
using UnityEngine;

public class EnemyBulletBehavior : MonoBehaviour
{
    public WeaponStats weaponStats;
    public float range = 4;

    public float damage = 10;

    public GameObject shooter;


    // Start is called before the first frame update
    void Start()
    {
        // These copies replace the inspector defaults, so weaponStats must be assigned before
        // Start runs.
        range = weaponStats.range;
        damage = weaponStats.damage;
    }

    // Update is called once per frame
    void Update()
    {
        range -= Time.deltaTime;
        if(range < 0)
        {
            Destroy(gameObject);
        }

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "PlayerHitbox")
        {
        
            PlayerStats.playerStats.DealDamage(damage, shooter);
            Destroy(gameObject);

        } else if (collision.tag == "Wall"){
            Destroy(gameObject);
        }
    }
}
