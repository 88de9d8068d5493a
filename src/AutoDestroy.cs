/*
 * Destroys its GameObject lifetime seconds (5 by default) after Start.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float lifetime = 5f;

    private void Start()
    {
        Destroy(gameObject, lifetime);
    }
}
