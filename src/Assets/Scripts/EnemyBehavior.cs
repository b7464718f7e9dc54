/*
 * Makes an enemy wander in bursts. FixedUpdate picks a random unit direction and a duration
 * between minMove and maxMove, then drives the Rigidbody2D at speed until the duration runs out.
 * The wait coroutine then holds it still for waitTime seconds. A lasting collision ends a burst
 * the same way, and the sprite faces the way it moves horizontally.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBehavior : MonoBehaviour
{
    public float speed = 20;
    public float minMove = 10;
    public float maxMove = 20;
    public float waitTime = 3;
    Vector2 randMoveDir;
    private Rigidbody2D rb;

    public bool isMoving;
    public Vector2 moveDir;
    
    public float moveTime;

    public bool isWaiting;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void OnDestroy()
    {
        AudioManager.audioManager.playOneSound("EnemyDeath");
        StopAllCoroutines();
    }

    private void FixedUpdate()
    {
        // isWaiting is cleared only by the wait coroutine, so no burst starts or counts down until
        // it finishes.
        if (isWaiting) return;
        if (!isMoving)
        {
            moveDir = getMoveRandom();
            isMoving = true;
            moveTime = Random.Range(minMove, maxMove);
        }

        if(moveTime > 0 && isMoving)
        {
            moveRandom();
        }
        else if (moveTime < 0 && isMoving)
        {
            isMoving = false;
            StartCoroutine(wait());
            // Setting moveTime to 0 stops both branches above from firing again for this burst.
            moveTime = 0;
        }

        if (rb.velocity.x < 0)
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = true;
        }
        else if (rb.velocity.x > 0)
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = false;
        }
    }

    private IEnumerator wait()
    {
        rb.velocity = Vector2.zero;
        isWaiting = true;
        yield return new WaitForSeconds(waitTime);
        isWaiting = false;
    }

    public void moveRandom()
    {
        gameObject.GetComponent<Rigidbody2D>().velocity = moveDir * speed;
        // This is called from FixedUpdate, where Time.deltaTime is the fixed step, so moveTime
        // counts down in seconds.
        moveTime -= Time.deltaTime;
    }

    public Vector2 getMoveRandom()
    {
        return new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized;
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        // The guard keeps a contact that lasts many physics steps from starting a new wait
        // coroutine on every step.
        if (isWaiting) return;
        isMoving = false;
        StartCoroutine(wait());
        moveTime = 0;
    }
}
