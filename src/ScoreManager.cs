/*
 * Scene singleton holding the point total. Every change is pushed to StatsManagement so the
 * on-screen counter stays in step, whether it comes from kills, headshots, targets, or resets by
 * the player and the tutorial loop.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public int Points { get; private set; }

    public static ScoreManager Instance { get; private set; }

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
    }

    public void AddPoints(int pointsToAdd)
    {
        Points += pointsToAdd;
        StatsManagement.Instance.UpdatePoints(Points);
    }

    public void ResetPoints()
    {
        Points = 0;
        StatsManagement.Instance.UpdatePoints(Points);
    }
}
