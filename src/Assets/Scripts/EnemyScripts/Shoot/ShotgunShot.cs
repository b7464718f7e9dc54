/*
 * Aims a shotgun weapon at the player and fires a spread of five projectiles each fireRate seconds
 * while a raycast from the fire point reaches the player hitbox. Update points the weapon, updates
 * shouldShoot and mirrors the weapon from side to side depending on which way the player is from
 * the parent. A self-restarting coroutine, started from Start after the shared EnemyAttack setup,
 * does the firing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShotgunShot : EnemyAttack
{

    public GameObject projectile;
    private EnemyBulletBehavior enemyBulletBehavior;

    private RaycastHit2D hit;
    public bool shouldShoot = true;
    public Vector2 direction;
    /// <summary>
    /// Angle in degrees of the player direction measured from the weapon itself.
    /// </summary>
    public float weaponAngle;

    public Vector2 directionFlip;
    /// <summary>
    /// Angle measured from the parent, which is used to decide when the weapon flips.
    /// </summary>
    public float weaponAngleFlip;

    private enum flip{ LEFT, RIGHT };
    // Start is called before the first frame update
    private flip flipDir = flip.RIGHT;
    public override void Start()
    {
        // Fills player, firePoint, weaponStats and entityStats before shooting starts.
        base.Start();
        StartCoroutine(shootPlayer());
    }


    private void Update()
    {
        if (player != null)
        {
            direction = ((Vector2)player.transform.position - (Vector2)transform.position).normalized;
            entityStats.pointWeapon(firePoint, gameObject, 0f, direction);
            weaponAngle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

            directionFlip = ((Vector2)player.transform.position - (Vector2)transform.parent.position).normalized;
            weaponAngleFlip = Mathf.Atan2(directionFlip.y, directionFlip.x) * Mathf.Rad2Deg;

            hit = entityStats.getHit(direction, firePoint);

            // If the ray hits nothing, shouldShoot keeps its previous value.
            if (hit.collider != null)
            {
                if (hit.collider.tag != "PlayerHitbox")
                {
                    shouldShoot = false;
                }
                else if (hit.collider.tag == "PlayerHitbox")
                {
                    shouldShoot = true;
                }
            }



            if (flipDir == flip.RIGHT)
            {
                // Flipping happens beyond ±110 degrees and flipping back only inside ±70, so the
                // weapon does not keep flipping near vertical. Example: at 115 it flips left and
                // at 90 it stays left.
                if ((weaponAngleFlip > 110) || (weaponAngleFlip < -110))
                {
                    flipWeapon();
                    flipDir = flip.LEFT;
                }
            }
            else if (flipDir == flip.LEFT)
            {
                if ((weaponAngleFlip < 70) && (weaponAngleFlip > -70))
                {
                    flipWeapon();
                    flipDir = flip.RIGHT;
                }
            }
        }
    }

    private void flipWeapon()
    {
        // Mirrors the weapon across the parent's centre and flips its Y scale, so the sprite stays
        // upright after the 180 degree turn.
        gameObject.transform.localPosition = new Vector2(gameObject.transform.localPosition.x * -1, gameObject.transform.localPosition.y);
        gameObject.transform.localRotation = Quaternion.Euler(0, 0, 180);
        gameObject.transform.localScale = Vector3.Scale(gameObject.transform.localScale, new Vector3(1, -1, 1));
    }

    IEnumerator shootPlayer()
    {
        // Waits first, so the first shot comes one fireRate after Start.
        yield return new WaitForSeconds(weaponStats.fireRate);
        if (player != null && shouldShoot)
        {
            var dis = (Vector2)firePoint.transform.position;
            var dir = ((Vector2)player.transform.position - dis).normalized;

            var bullets = new List<GameObject>();

            bullets.Add(Instantiate(projectile, firePoint.transform.position, Quaternion.identity));
            bullets.Add(Instantiate(projectile, firePoint.transform.position, Quaternion.identity));
            bullets.Add(Instantiate(projectile, firePoint.transform.position, Quaternion.identity));
            bullets.Add(Instantiate(projectile, firePoint.transform.position, Quaternion.identity));
            bullets.Add(Instantiate(projectile, firePoint.transform.position, Quaternion.identity));


            foreach(var bullet in bullets)
            {
                // Each projectile gets its own random offset of up to 0.5 per axis, which is added
                // to the unit direction before scaling. This spreads the pellets and also changes
                // their speeds.
                var ranDir = new Vector2(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f));
                // Each projectile gets this weapon's stats and records the parent as the shooter.
                bullet.GetComponent<EnemyBulletBehavior>().weaponStats = weaponStats;
                bullet.GetComponent<EnemyBulletBehavior>().shooter = transform.parent.gameObject;
                bullet.GetComponent<Rigidbody2D>().velocity = (dir + ranDir) * weaponStats.projectileForce;

            }

        }

        // Restarts the coroutine so firing goes on, and the check repeats each cycle even when no
        // shot was fired.
        StartCoroutine(shootPlayer());
    }
}
