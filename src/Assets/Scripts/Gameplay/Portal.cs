using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Portal : MonoBehaviour
{
    bool canEnter;

    private void OnDestroy() {
        StopAllCoroutines();
    }

    void Start()
    {   
        canEnter = false;

        StartCoroutine(waitSec());
    }

    private IEnumerator waitSec()
    {
        yield return new WaitForSeconds(1f);
        canEnter = true;
    }


    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            if (canEnter) {
                if(SceneManager.GetActiveScene().buildIndex < SceneManager.sceneCountInBuildSettings - 1) {   //if not at the end of the game, load next scene
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                }
                else {  //if at the end of the game, loads the credits scene.
                    SceneManager.LoadScene(1);
                }
            }
        }
    }
}
