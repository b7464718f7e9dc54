/*
 * Base class for enemy weapons that fills in the references a weapon needs. Subclasses override
 * Start and call base.Start first so that player, weaponStats, firePoint and entityStats are set
 * before they use them.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour
{

    protected GameObject player;
    protected GameObject firePoint;
    protected WeaponStats weaponStats;
    protected EntityStats entityStats;

    // Start is called before the first frame update
    public virtual void Start()
    {
        player = PlayerStats.playerStats.player;
        weaponStats = gameObject.GetComponent<WeaponStats>();
        firePoint = GetChildByTag.FindGameObjectInChildWithTag(gameObject, "FirePoint");
        // EntityStats comes from this object or a parent, so the weapon can sit as a child of the
        // enemy body.
        entityStats = gameObject.GetComponentInParent<EntityStats>();
    }
}
