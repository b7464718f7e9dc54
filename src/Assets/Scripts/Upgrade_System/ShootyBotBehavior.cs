/*
 * Drives a wandering Rigidbody2D. In each physics step it either idles while a wait coroutine
 * runs, or picks a random unit direction and moves at speed for minMove to maxMove seconds (3 to 4
 * by default). After that it stops for waitTime, and any ongoing collision cuts the move short
 * into the same wait. The sprite is flipped to face the horizontal direction of travel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootyBotBehavior : MonoBehaviour
{
    public float speed = 20f;
    
    private Vector2 randMoveDir;
    private Rigidbody2D rb;
    public bool isMoving;
    public Vector2 moveDir;
    public float minMove = 3f;
    public float maxMove = 4f;
    public float moveTime;
    public float waitTime = 0.5f;
    public bool isWaiting = false;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        if(isWaiting)
        {
            return;
        }
        else
        {
            if(!isMoving)
            {
                moveDir = getMoveRandom();
                isMoving = true;
                moveTime = Random.Range(minMove, maxMove);
            }

            
            if(moveTime > 0f && isMoving)
            {
                moveRandom();
            }
            else if(moveTime < 0f && isMoving)
            {
                isMoving = false;
                StartCoroutine(wait());
                moveTime = 0f;
            }
        }
        if(rb.velocity.x < 0f)
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = true;
        }
        else if(rb.velocity.x > 0f)
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = false;
        }
        
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    IEnumerator wait()
    {
        rb.velocity = Vector2.zero;
        isWaiting = true;
        yield return new WaitForSeconds(waitTime);
        isWaiting = false;
    }

    public void moveRandom()
    {

        gameObject.GetComponent<Rigidbody2D>().velocity = moveDir * speed;

        moveTime -= Time.deltaTime;
    }

    public Vector2 getMoveRandom()
    {
        return new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized;
    }
    
    private void OnCollisionStay2D(Collision2D collision) 
    {
        // Keeps a new wait coroutine from starting on every physics step while the contact lasts.
        if(isWaiting) return;
        isMoving = false;
        StartCoroutine(wait());
        moveTime = 0f;
    }
}
