/*
 * Shows an enemy's health as heart sprites, one heart per whole point of health, with the last
 * heart drawn as a half heart when health has a fractional part.
 */
using UnityEngine;

public class EnemyUI : MonoBehaviour
{
    [SerializeField]
    private GameObject[] hearts;
    [SerializeField]
    private Sprite heartFull;
    [SerializeField]
    private Sprite heartHalf;

    private void Start()
    {
        // Assumes the enemy starts at 5 health.
        UpdateHearts(5);
    }

    public void UpdateHearts(float enemyCurrentHealth)
    {
        // Example: 3.5 health rounds up to 4, heart index 3 gets the half sprite because 3.5 - 4
        // is not zero, and hearts 0 to 3 stay active. Health must be above zero and no more than
        // hearts.Length for that index to exist.
        var intEnemyCurrentHealth = Mathf.CeilToInt(enemyCurrentHealth);
        hearts[intEnemyCurrentHealth - 1].GetComponent<SpriteRenderer>().sprite =
            enemyCurrentHealth - intEnemyCurrentHealth == 0 ? heartFull : heartHalf;

        for (var i = 0; i < hearts.Length; i++)
        {
            hearts[i].SetActive(i < intEnemyCurrentHealth);
        }
    }
}
