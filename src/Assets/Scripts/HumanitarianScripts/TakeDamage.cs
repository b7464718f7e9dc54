/*
 * Subtracts damage from the EntityStats on the same object and destroys the object once health
 * reaches zero or less. Example: 10 health hit by 10 damage drops to 0 and the object is
 * destroyed.
 */
using UnityEngine;

public class TakeDamage : MonoBehaviour
{
    EntityStats entityStats;

    // Start is called before the first frame update
    void Start()
    {
        entityStats = gameObject.GetComponent<EntityStats>();
    }

    public void DealDamage(float damage)
    {
        entityStats.health -= damage;
        CheckDeath();

    }

    private void CheckDeath()
    {
        if (entityStats.health <= 0)
        {
            Destroy(gameObject);
        }
    }

    private void CheckOverheal()
    {
        if (entityStats.health > entityStats.maxHealth)
        {
            // Limits health to maxHealth.
            entityStats.health = entityStats.maxHealth;
        }
    }
}
