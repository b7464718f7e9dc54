/*
 * Waits spawnDelay seconds once, creates the enemy prefab at its own position under its own
 * parent, and then destroys itself, so each spawner produces one enemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{

    public GameObject enemy;
    public float spawnDelay;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(spawnEnemies());
    }

    IEnumerator spawnEnemies()
    {
        yield return new WaitForSeconds(spawnDelay);
        var temp = Instantiate(enemy, transform.position, Quaternion.identity);
        temp.transform.parent = transform.parent;
        Destroy(gameObject);
    }
}
