/*
 * Drives a boss that jumps in random upward directions, waits after each landing, and damages the
 * player on contact. Start shows the boss bar and OnDestroy hides it. The move field cycles from
 * READY to MOVING to WAITING and back, and the wait coroutine handles the WAITING part.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonkeyBehavior : MonoBehaviour
{

    public enum MoveState { WAITING, MOVING, READY };
    public MoveState move = MoveState.READY;

    Camera mainCam;

    public float damage;

    public float spawnRate;

    public float speed;
    public float waitTime;
    Vector2 randJumpDir;

    private Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        mainCam = Camera.main;
        rb = GetComponent<Rigidbody2D>();
        PlayerStats.playerStats.activateBossBar(true);
        // Starts in WAITING, so the first jump comes only after waitTime.
        StartCoroutine(wait());
        AudioManager.audioManager.playSound("Roar");
    }

    void OnDestroy()
    {
        if(PlayerStats.playerStats != null)
        {
            PlayerStats.playerStats.activateBossBar(false);
        }
    }

    private void FixedUpdate()
    {
        if (move == MoveState.READY)
        {
            // The vertical part is between 0 and 1, so every jump goes sideways and up, never
            // down.
            randJumpDir = new Vector2(Random.Range(-1f, 1f), Random.Range(0f, 1f)).normalized;
            rb.AddForce(randJumpDir * speed * 100);
            move = MoveState.MOVING;
        }
        else if (move == MoveState.MOVING)
        {
            var velocity = rb.velocity;
            // Once the speed drops below 1 the boss counts as landed.
            if (velocity.magnitude < 1)
            {
                // The wait coroutine sets WAITING at once, so this coroutine is started only once
                // per landing.
                StartCoroutine(wait());
            }
        }
    }

    IEnumerator wait()
    {
        move = MoveState.WAITING;
        yield return new WaitForSeconds(waitTime);
        move = MoveState.READY;
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        
        if(collision.tag == "PlayerHitbox")
        {
            // Runs on every physics step while the player hitbox overlaps the boss.
            PlayerStats.playerStats.DealDamage(damage, gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Wall")
        {
            // Each wall contact starts its own short camera shake.
            StartCoroutine(mainCam.GetComponent<CameraShake>().cameraShake(0.1f, .1f));
        }
    }
}
