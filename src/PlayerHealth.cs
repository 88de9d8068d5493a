/*
 * Holds the player's health, which EnemyAI reduces through TakeDamage, and brings up the game-over
 * menu when it reaches zero. It also resets the score when the scene starts.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    [SerializeField]
    private float maxHealth = 3f;

    private float _currentHealth;
    private GameOverMenu _gameOverMenu;

    private void Start()
    {
        _currentHealth = maxHealth;
        // Requires a GameOverMenu in the scene for Die to reach.
        _gameOverMenu = FindObjectOfType<GameOverMenu>();
        ScoreManager.Instance.ResetPoints();
    }

    public void TakeDamage(float damage)
    {
        _currentHealth -= damage;
        print("I took " + damage + " damage! I have " + _currentHealth + " health.");

        // With the default 3 health and SphereAttack's 1 damage, the third hit ends the game.
        if (_currentHealth <= 0f)
        {
            _currentHealth = 0f;
            Die();
        }
    }

    private void Die()
    {
        print("I died!");
        _gameOverMenu.GameOver();
    }
}
