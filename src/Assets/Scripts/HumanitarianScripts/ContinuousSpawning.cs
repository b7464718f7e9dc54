/*
 * After offset seconds, spawns toSpawn at this position with a random z rotation. It gives the
 * spawn lootDrop and parents it to the grandparent, then repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ContinuousSpawning : MonoBehaviour
{

    public GameObject toSpawn;
    public GameObject lootDrop;

    public float offset;


    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(wait());
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(offset);
        StartCoroutine(spawnMinion());
    }

    IEnumerator spawnMinion()
    {
        Quaternion newRand = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
        var temp = Instantiate(toSpawn, transform.position, newRand);
        temp.GetComponent<EntityStats>().lootDrop = lootDrop;
        temp.transform.parent = transform.parent.parent;
        // The interval is read from the parent MonkeyBehavior on every cycle, so a change to
        // spawnRate applies from the next spawn.
        yield return new WaitForSeconds(GetComponentInParent<MonkeyBehavior>().spawnRate);
        StartCoroutine(spawnMinion());
    }
}
