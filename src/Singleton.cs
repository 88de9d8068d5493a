/*
 * Generic base that gives a MonoBehaviour subclass a lazily found static instance kept across
 * scene loads; a duplicate met in Awake destroys its own GameObject.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                // Searches the loaded scenes on first access and caches the result; it stays null
                // if no object of type T exists.
                _instance = FindObjectOfType<T>();
            }

            return _instance;
        }
    }

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            // Marks the object to survive scene changes, so after a reload the kept instance is
            // what a fresh copy compares against here.
            DontDestroyOnLoad(gameObject);
        }
    }
}
