/*
 * Scores an arrow hit by the distance between the target's first child and the arrow's first
 * child, using four rings scaled by the target's X scale.
 */
using UnityEngine;

public class TargetOnHit : MonoBehaviour, IArrowReactive
{
    [SerializeField]
    private GameLoopManager gameLoopManager;

    private float _scale;

    private void Start()
    {
        // Read once at Start, so rescaling the target later does not change the ring sizes.
        _scale = transform.localScale.x;
    }

    public void OnArrowHit(ArrowFlight arrow)
    {
        var targetPos = transform.GetChild(0).position;
        var arrowPos = arrow.transform.GetChild(0).position;
        var distance = Vector3.Distance(arrowPos, targetPos);

        int points;
        // Example: at scale 2, under 0.17 units scores 100, under 0.39 scores 75, under 0.63
        // scores 50, and anything farther scores 25.
        if (distance < 0.085f * _scale)
        {
            points = 100;
        }
        else if (distance < 0.195f * _scale)
        {
            points = 75;
        }
        else if (distance < 0.315f * _scale)
        {
            points = 50;
        }
        else
        {
            points = 25;
        }

        ScoreManager.Instance.AddPoints(points);
    }
}
