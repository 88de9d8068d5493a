/*
 * Sits on a head collider and turns any arrow hit on it into a headshot on the referenced
 * EnemyHealth.
 */
using UnityEngine;

public class HeadshotDetection : MonoBehaviour, IArrowReactive
{
    [SerializeField]
    private EnemyHealth enemyHealth;

    public void OnArrowHit(ArrowFlight arrow)
    {
        enemyHealth.OnHeadshot(arrow);
    }
}
