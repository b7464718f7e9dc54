using UnityEngine;

/// <summary>
/// Launches a body with a single random impulse, waits until its speed stays under idleThreshold
/// for waitTime, and then launches it again. It also deals damage while overlapping the player
/// hitbox and plays a sound when destroyed.
/// </summary>
public class ElectricityDudeBehavior : MonoBehaviour
{
    public Rigidbody2D rb;
    public float startVel;
    public float idleThreshold;
    bool isMoving = false;
    public float waitTime;
    public float waitTimer;
    
    Vector2 randMoveDir;

    public float damage;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        waitTimer = waitTime;
    }

    void OnDestroy()
    {
        AudioManager.audioManager.playOneSound("Electric");
    }

    void FixedUpdate()
    {
        Vector2 currVelocity = rb.velocity;
        // The timer only counts down on slow physics steps after a launch, and a fast step leaves
        // it where it is.
        if (currVelocity.magnitude < idleThreshold && isMoving)
        {
            waitTimer -= Time.deltaTime;
            if (waitTimer < 0)
            {
                waitTimer = waitTime;
                isMoving = false;
            }
        }

        else if(!isMoving)
        {
            isMoving = true;
            randMoveDir = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized;
            // AddForce with the default Force mode scales the impulse by the physics step, which
            // is why startVel is multiplied by 100.
            rb.AddForce(randMoveDir * startVel * 100);
            // Turns the body so its local up points along the launch direction.
            transform.rotation = Quaternion.Euler(0, 0, Vector2.SignedAngle(Vector2.up, randMoveDir));
            
        }

    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "PlayerHitbox")
        {
            // Runs on every physics step while the two overlap, so damage is requested again and
            // again during contact.
            PlayerStats.playerStats.DealDamage(damage, gameObject);
        }
    }
}
