/*
 * Scene singleton owning the HUD texts for points and arrows left; ScoreManager and
 * GameLoopManager push new values into it. Its Awake must run before those callers use Instance.
 */
using TMPro;
using UnityEngine;

public class StatsManagement : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI points;
    [SerializeField]
    private TextMeshProUGUI arrowsLeft;

    public static StatsManagement Instance { get; private set; }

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

    public void UpdatePoints(int pointsNew)
    {
        print("Updating points...");
        points.text = "Points\n" + pointsNew;
    }

    public void UpdateArrowsLeft(uint arrowsLeftNew)
    {
        print("updating arrows left");
        // Appending "" turns the unsigned count into its decimal string.
        arrowsLeft.text = arrowsLeftNew + "";
    }
}
