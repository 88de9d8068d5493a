/*
 * Scene singleton that owns the arrow budget: BowShoot asks CanShoot and spends arrows,
 * ArrowFlight reports each landing, and ArrowBox refills. Arrow counts are pushed to
 * StatsManagement. In tutorial mode, a refill resets the score, and landing the last arrow records
 * the score on the scoreboard.
 */
using UnityEngine;

public class GameLoopManager : MonoBehaviour
{
    [SerializeField]
    private uint arrowsLimit = 3;
    [SerializeField]
    private GameOverMenu gameOverMenu;
    [SerializeField]
    private PauseMenu pauseMenu;

    private uint _arrowsLeft;
    private uint _arrowsLanded;
    public bool inTutorial;

    public static GameLoopManager Instance { get; private set; }

    private void Awake()
    {
        // A duplicate destroys its own GameObject, leaving the first instance registered.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
    }

    private void Start()
    {
        RefillArrows();
    }

    public bool CanShoot()
    {
        // The counter is unsigned; BowShoot checks this before calling UpdateReleasedArrow, so the
        // decrement does not go below zero.
        return _arrowsLeft != 0;
    }

    public void UpdateReleasedArrow()
    {
        _arrowsLeft--;
        StatsManagement.Instance.UpdateArrowsLeft(_arrowsLeft);
    }

    public void UpdateShotArrows()
    {
        _arrowsLanded++;

        // With the default limit of 3, only the third landing after a refill gets past this check.
        if (_arrowsLanded < arrowsLimit)
        {
            return;
        }

        if (inTutorial)
        {
            ScoreboardUI.Instance.AddScore(ScoreManager.Instance.Points);
        }
    }

    public void RefillArrows()
    {
        _arrowsLeft = arrowsLimit;
        _arrowsLanded = 0;

        // Requires StatsManagement.Instance to be set, so that component's Awake must have run
        // before this Start.
        StatsManagement.Instance.UpdateArrowsLeft(_arrowsLeft);

        if (inTutorial)
        {
            ScoreManager.Instance.ResetPoints();
        }
    }
}
