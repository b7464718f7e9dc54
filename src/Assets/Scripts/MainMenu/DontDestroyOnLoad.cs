/*
 * Keeps its object alive across scene loads while allowing one copy per tag. loadedThrough counts
 * the loads this object has seen, so it is 1 in the scene it started in and above 1 once carried
 * over.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DontDestroyOnLoad : MonoBehaviour
{
    [HideInInspector] public int loadedThrough;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneLoad;
        loadedThrough = 0;
    }

    private void OnDestroy() {
        SceneManager.sceneLoaded -= OnSceneLoad;
        StopAllCoroutines();
    }

    private void OnSceneLoad(Scene scene, LoadSceneMode mode) 
    {
        loadedThrough++;
        
        // Scenes 0 and 1 drop the object; scene 2 destroys carried-over copies and keeps its own
        // fresh one.
        if(scene.buildIndex == 0 || scene.buildIndex == 1) {
            Destroy(gameObject);      
            return;  
        } 
        else if (scene.buildIndex == 2) {
            foreach(GameObject game in GameObject.FindGameObjectsWithTag(gameObject.tag)) {
                if(game.GetComponent<DontDestroyOnLoad>().loadedThrough > 1) {
                    DestroyImmediate(game);
                }
            }
            return;
        }
        
        // For example, an object created in scene 2 reaches 2 on loading scene 3 and destroys that
        // scene's own copy.
        if(loadedThrough > 1) {
            foreach(GameObject game in GameObject.FindGameObjectsWithTag(gameObject.tag)) {
                if(game != gameObject) {
                    DestroyImmediate(game);
                    break;
                }
            }
        }     
        return;
    }
}
