/*
 * Moves a physics body in random unit directions for a random length of time, then stops it and
 * pauses for waitTime before choosing again. FixedUpdate runs the cycle from isMoving and
 * isWaiting, and the wait coroutine zeroes the velocity and holds isWaiting while the pause lasts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpiritMageBehavior : MonoBehaviour
{

    public float speed = .3f;
    public float minMove = 3;
    public float maxMove = 5;
    public float waitTime = 1.2f;
    Vector2 randMoveDir;

    public bool isMoving;
    public Vector2 moveDir;

    public float moveTime;

    public bool isWaiting;

    private void FixedUpdate()
    {
        if (isWaiting) return;
        if (!isMoving)
        {
            moveDir = getMoveRandom();
            isMoving = true;
            // Random.Range with floats gives a duration between minMove and maxMove.
            moveTime = Random.Range(minMove, maxMove);
        }

        if (moveTime > 0 && isMoving)
        {
            moveRandom();
        }
        else if (moveTime < 0 && isMoving)
        {
            isMoving = false;
            StartCoroutine(wait());

            // Resetting moveTime makes the next pass choose a new direction and duration once the
            // wait has ended.
            moveTime = 0;
        }

        
    }

    IEnumerator wait()
    {
        gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        isWaiting = true;
        yield return new WaitForSeconds(waitTime);
        isWaiting = false;
    }

    public void moveRandom()
    {
        gameObject.GetComponent<Rigidbody2D>().velocity = moveDir * speed;
        // The velocity is set again on every physics step, so collisions cannot push the body off
        // its course for long.
        moveTime -= Time.deltaTime;
    }

    public Vector2 getMoveRandom()
    {
        // Normalizing gives a length of 1, so speed alone sets how fast the body moves in any
        // direction.
        return new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized;
    }
}
