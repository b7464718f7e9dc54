/*
 * Tracks an entity's health and death, scaling its max health on start by a per-level multiplier
 * from the shared PlayerStats singleton. DealDamage lowers health and passes control to
 * CheckDeath. CheckDeath destroys the object, spawns loot once and asks PlayerStats whether the
 * wave is clear. A self-restarting coroutine removes entities that drift too far from the origin.
 * getHit and pointWeapon are aiming helpers, and getHit ignores colliders whose tags are in
 * dontDetectTags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EntityStats : MonoBehaviour
{
    public float maxHealth;
    public float health;
    public bool isDead;
    public bool isBoss;
    public GameObject lootDrop;

    public List<string> dontDetectTags;

    // Start is called before the first frame update
    void Start()
    {
        // The multiplier list is indexed by the active scene's build index minus 2, so the build
        // index must be at least 2.
        maxHealth *= PlayerStats.playerStats.levelDiffMult[SceneManager.GetActiveScene().buildIndex - 2];
        health = maxHealth;

        dontDetectTags.Add("BulletFire");
        dontDetectTags.Add("Player");
        dontDetectTags.Add("EnemyHitbox");
        dontDetectTags.Add("Enemy");
        dontDetectTags.Add("Consumables");
        dontDetectTags.Add("EnemyWeapon");
        dontDetectTags.Add("Weapon");
        dontDetectTags.Add("EnemyFire");
        dontDetectTags.Add("Perishable");

        StartCoroutine("checkOut");
    }

    IEnumerator checkOut()
    {
        yield return new WaitForSeconds(10);
        // The coroutine runs every 10 seconds and restarts itself at the end, so it keeps looping
        // until the object is destroyed. With roomSize 10, the entity is removed once |x| or |y|
        // exceeds 20.
        if (Mathf.Abs(transform.position.x) > RoomStats.roomStats.roomSize * 2)
        {
            Destroy(gameObject);
        }
        else if (Mathf.Abs(transform.position.y) > RoomStats.roomStats.roomSize * 2)
        {
            Destroy(gameObject);
        }
        StartCoroutine("checkOut");
    }

    public void DealDamage(float damage)
    {
        health -= damage;
        // CheckDeath runs first, so on a killing blow health is already clamped to 0 and the boss
        // bar receives 0 instead of a negative fraction.
        CheckDeath();
        if (isBoss)
        {
            PlayerStats.playerStats.updateBossBar(health/maxHealth);
        }
    }

    public void CheckDeath()
    {
        if (health <= 0)
        {
            health = 0;
            transform.parent = null;
            Destroy(gameObject);
            // Destroy takes effect only at the end of the frame, so later hits in the same frame
            // can reach this point again; isDead makes the loot and the wave check happen only
            // once.
            if (!isDead)
            {
                Instantiate(lootDrop, transform.position, Quaternion.identity);
                isDead = true;
                PlayerStats.playerStats.checkIfWaveClear();
            }
        }
    }

    public RaycastHit2D getHit(Vector2 vec, GameObject firePoint)
    {
        foreach (RaycastHit2D hit in Physics2D.RaycastAll(firePoint.transform.position, vec, Mathf.Infinity))
        {
            Debug.DrawRay(firePoint.transform.position, vec, Color.white, 10);
            // Returns the first hit, nearest first, whose tag is not excluded. If there is none,
            // it returns a default hit with a null collider.
            if (!dontDetectTags.Contains(hit.collider.tag))
            {
                return hit;
            }
        }
        return new RaycastHit2D();
    }

    public void pointWeapon(GameObject firePoint, GameObject weapon, float offset, Vector2 direction)
    {
        if (PlayerStats.playerStats.player != null)
        {
            // For example, direction (0,1) gives 90 degrees, and with an offset of -90 the weapon
            // sits at 0 degrees around Z.
            var angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            weapon.transform.eulerAngles = direction;
            Quaternion rotation = Quaternion.AngleAxis(angle + offset, Vector3.forward);
            weapon.transform.rotation = rotation;
        }
    }

    public void CheckOverheal()
    {
        if (health > maxHealth)
        {
            health = maxHealth;
        }
    }

}
