/*
 * Applies poison to the player. Start waits one frame end, schedules this component's removal
 * after length seconds and tints the player's sprite greener. It then deals strength damage at
 * once and again every tickDelay. OnDestroy removes the tint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerPoison : MonoBehaviour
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
        PlayerStats.playerStats.player.GetComponent<SpriteRenderer>().color += new Color(0, 0.5f, 0, 0);
    }

    IEnumerator lateStart()
    {
        yield return new WaitForEndOfFrame();
        Destroy(this, length);
        PlayerStats.playerStats.player.GetComponent<SpriteRenderer>().color -= new Color(0, 0.5f, 0, 0);
        StartCoroutine("poison");
    }

    IEnumerator poison()
    {
        // The first tick lands immediately; the coroutine restarts itself after each wait and ends
        // with the component.
        PlayerStats.playerStats.DirectDamage(strength);
        yield return new WaitForSeconds(tickDelay);
        StartCoroutine("poison");
    }
}
