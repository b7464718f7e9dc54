/*
 * Poisons the entity on this object. It works like the player version, but each tick waits first
 * and then damages the local EntityStats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Poison : MonoBehaviour
{
    public float tickDelay;
    public float strength;
    public float length;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("lateStart");
    }
    private void OnDestroy()
    {
        GetComponent<SpriteRenderer>().color += new Color(0, 0.5f, 0, 0);
    }

    IEnumerator lateStart()
    {
        yield return new WaitForEndOfFrame();
        // Example: length 5 with tickDelay 0.5 gives about ten delayed ticks before removal.
        Destroy(this, length);
        // OnDestroy adds back this 0.5 of green.
        GetComponent<SpriteRenderer>().color -= new Color(0, 0.5f, 0, 0);
        StartCoroutine("poison");
    }

    IEnumerator poison()
    {
        yield return new WaitForSeconds(tickDelay);
        GetComponent<EntityStats>().DealDamage(strength);
        StartCoroutine("poison");
    }
}
