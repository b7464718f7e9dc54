/*
 * Shakes this object for duration seconds by placing its local x and y at random offsets of up to
 * intensity units each frame, then sets its local position to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public IEnumerator cameraShake(float duration, float intensity)
    {
        Vector3 ogPos = Vector3.zero;
        float timeCounter = duration;

        while (timeCounter > 0)
        {
            transform.localPosition = new Vector3 (ogPos.x + Random.Range(-1f, 1f) * intensity, ogPos.y + Random.Range(-1f, 1f) * intensity, ogPos.z);
            timeCounter -= Time.deltaTime;

            yield return null;
        }

        transform.localPosition = ogPos;
    }
}
