/*
 * Scrolls a credits panel upward every frame and loads scene 0 once the panel has risen past a
 * height worked out from its lowest child. Holding any key scrolls four times as fast.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScrollCredits : MonoBehaviour
{

    public float speed;
    float stopPos;
    float useSpeed;
    // Start is called before the first frame update
    void Start()
    {

        // Menu music is only started if it is not already playing, so it carries on from the
        // previous scene without restarting.
        if (!AudioManager.audioManager.findSound("MenuMusic").source.isPlaying)
        {
            AudioManager.audioManager.playSound("MenuMusic");
        }

        foreach (Transform child in gameObject.transform)
        {
            // stopPos starts at 0, so only children below zero can lower it, and it ends at the
            // lowest child y.
            if(stopPos > child.gameObject.GetComponent<RectTransform>().localPosition.y)
            {
                stopPos = child.gameObject.GetComponent<RectTransform>().localPosition.y;
            }
        }
        stopPos *= -1;
        // Example: a lowest child at y -1500 becomes 1500 and then 1730.
        stopPos += 230;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.anyKey)
        {
            useSpeed = speed * 4;
        }
        else
        {
            useSpeed = speed;
        }
        RectTransform myPos = gameObject.GetComponent<RectTransform>();
        myPos.localPosition += new Vector3(0, useSpeed * Time.deltaTime);

        if(gameObject.GetComponent<RectTransform>().localPosition.y > stopPos)
        {
            SceneManager.LoadScene(0);
        }
    }
}
