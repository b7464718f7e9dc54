/*
 * Runs a charge-and-fire cycle for a spirit mage bow. When a raycast reaches the player, the bow
 * charges for fireRate seconds. It then locks its aim and shows a scope line for 0.5 seconds, and
 * finally fires one projectile in the locked direction. The charge field steps from IDLE to
 * CHARGING to CHARGED and back to IDLE. The bow rotates and points at the player in every state
 * except CHARGED.
 */
using UnityEngine;

public class SpiritMageAttack : EnemyAttack
{

    public enum shootState{ CHARGING, CHARGED, IDLE};

    public GameObject projectile;

    public shootState charge = shootState.IDLE;

    private RaycastHit2D hit;
    public Vector2 direction;
    public Vector2 shootDirection;
    public bool shouldShoot;
    float chargeTimer;
    float delayTimer;
    public float rotateSpeed;


    public GameObject scope;
    public LineRenderer scopeLine;
    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        // chargeTimer counts down the charge time and delayTimer counts down the pause between
        // locking the aim and firing.
        chargeTimer = weaponStats.fireRate;
        delayTimer = 0.5f;

        scope = GetChildByTag.FindGameObjectInChildWithTag(gameObject, "Scope");
        // The scope stays hidden until the charge has finished.
        scope.SetActive(false);
        scopeLine = scope.GetComponent<LineRenderer>();
    }




    private void Update()
    {
        if (player != null)
        {

            direction = ((Vector2)player.transform.position - (Vector2)firePoint.transform.position).normalized;



            if(charge != shootState.CHARGED)
            {
                rotateBow();
                // The -90 offset is passed to pointWeapon for this bow's orientation, while
                // ShotgunShot passes 0.
                entityStats.pointWeapon(firePoint, gameObject, -90f, direction);
            } 
            hit = entityStats.getHit(direction, firePoint);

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

            // Only IDLE can start a charge. After that, charging continues even if line of sight
            // is lost.
            if (shouldShoot && charge == shootState.IDLE)
            {
                charge = shootState.CHARGING;
                weaponStats.weaponAnimator.SetBool("isCharging", true);
            }
            else
            {
                if (charge == shootState.CHARGING)
                {

                    chargeTimer -= Time.deltaTime;
                    if (chargeTimer < 0)
                    {
                        charge = shootState.CHARGED;
                        scope.SetActive(true);
                        // Both ends are moved one unit along negative Z from the fire point and
                        // the ray hit point of this frame.
                        scopeLine.SetPosition(0, (firePoint.transform.position) - Vector3.forward);
                        scopeLine.SetPosition(1, ((Vector3)hit.point - Vector3.forward));
                        // The timer is reset here so the next charge lasts the full time again.
                        chargeTimer = weaponStats.fireRate;

                        // The shot uses this saved direction, even if the player moves during the
                        // delay.
                        shootDirection = direction;
                    }
                }
                else if (charge == shootState.CHARGED)
                {
                    delayTimer -= Time.deltaTime;
                    if (delayTimer < 0)
                    {
                        charge = shootState.IDLE;
                        weaponStats.weaponAnimator.SetBool("isCharging", false);
                        shoot();
                        scope.SetActive(false);
                        // Example: with a fireRate of 2, a shot comes about 2.5 seconds after
                        // charging begins.
                        delayTimer = 0.5f;
                    }
                }

            }
        }
    }

    public void shoot()
    {
        // The projectile takes the bow's rotation, and its velocity comes from the locked
        // direction.
        var temp = Instantiate(projectile, firePoint.transform.position, transform.rotation);
        temp.GetComponent<SpiritMageBallBehavior>().weaponStats = weaponStats;
        temp.GetComponent<SpiritMageBallBehavior>().shooter = transform.parent.gameObject;
        temp.GetComponent<Rigidbody2D>().velocity = shootDirection * weaponStats.projectileForce;

        AudioManager.audioManager.playOneSound("Twang");
    }

    void rotateBow()
    {


        // Rotates the bow around the parent's origin at rotateSpeed degrees per second.
        transform.RotateAround(transform.parent.transform.TransformPoint(Vector3.zero), Vector3.forward, rotateSpeed * Time.deltaTime);

    }
}
