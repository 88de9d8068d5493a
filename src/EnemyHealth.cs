/*
 * Tracks an enemy's health against arrow hits and updates the heart display. Damage is scaled by a
 * headshot multiplier that HeadshotDetection raises for a single call, and score is awarded for
 * headshots and kills.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour, IArrowReactive
{
    [SerializeField]
    private float maxHealth = 5f;

    [SerializeField]
    private EnemyUI healthUI;

    private float _currentHealth;
    private float _headshotMult = 1f;

    private void Start()
    {
        _currentHealth = maxHealth;
    }

    public void OnArrowHit(ArrowFlight arrow)
    {
        // Example: a 2-damage arrow deals 2 normally and 3 on a headshot.
        var damage = arrow.Damage * _headshotMult;
        _currentHealth -= damage;

        if (_headshotMult > 1f)
        {
            // The headshot bonus is ten points per point of damage, so 3 damage gives 30.
            ScoreManager.Instance.AddPoints((int)(damage * 10));
        }

        if (_currentHealth <= 0f)
        {
            _currentHealth = 0f;
            Die(damage);
        }
        else
        {
            healthUI.UpdateHearts(_currentHealth);
        }
    }

    public void OnHeadshot(ArrowFlight arrow)
    {
        // The multiplier is raised only for this one OnArrowHit call and then restored.
        _headshotMult = 1.5f;
        OnArrowHit(arrow);
        _headshotMult = 1f;
    }

    private void Die(float damage)
    {
        // The kill bonus is 200 plus 50 per point of damage from the final hit, for example 200 +
        // 150 = 350 for 3 damage.
        ScoreManager.Instance.AddPoints(200 + (int)(50f * damage));
        Destroy(gameObject);
    }
}
