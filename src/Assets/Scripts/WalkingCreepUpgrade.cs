/*
 * Spawns a copy of creep half a unit below the player every 0.05 seconds for as long as this
 * component exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WalkingCreepUpgrade : MonoBehaviour
{
    public GameObject creep;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(creepSpawn());
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    IEnumerator creepSpawn()
    {
        Instantiate(creep, PlayerStats.playerStats.player.transform.position - Vector3.up * 0.5f, Quaternion.identity);
        yield return new WaitForSeconds(0.05f);
        // Each pass starts the next coroutine and then ends; OnDestroy stops the chain.
        StartCoroutine(creepSpawn());
    }
}
