/*
 * Waits two seconds after spawning, then moves this object toward the player each physics step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TravelToPlayer : MonoBehaviour
{   
    GameObject player;
    public float moveSpeed;
    private bool startMove;
    // Start is called before the first frame update
    void Start()
    {
        player = PlayerStats.playerStats.player;
        StartCoroutine("spawnWait");
    }

    private IEnumerator spawnWait()
    {
        yield return new WaitForSeconds(2f);
        startMove = true;
    }

    void FixedUpdate()
    {
        if (player != null && startMove)
        {
            // MoveTowards advances at most moveSpeed units per physics step, not per second, and
            // stops on the player's position without overshooting.
            transform.position = Vector2.MoveTowards(transform.position, player.transform.position, moveSpeed);
        }
    }
}
