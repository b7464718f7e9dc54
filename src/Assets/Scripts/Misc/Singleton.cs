/*
 * Provides a single shared instance of T on top of UpgradeStats. Instance looks up a scene object
 * the first time it is needed, logs an error and returns null when there is none, and Awake
 * destroys the whole GameObject of any later duplicate.
 */
using UnityEngine;

public abstract class MySingleton<T> : UpgradeStats where T : MySingleton<T>
{
    private static T _instance;

     
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
            }
            if (_instance == null)
            {
                Debug.LogError("An instance of " + typeof(T) + 
                   " is needed in the scene, but there is none.");
            }
            return _instance;
        }
    }

    
    public void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }
}
