/*
 * Each frame, mirrors the bow's normalized draw on a filled image, setting the fill amount and a
 * two-segment colour gradient from the start colour through the middle colour to the end colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImpulsForceUI : MonoBehaviour
{
    [Header("Kolory gradientu")]
    public Color startColor = Color.red;
    public Color middleColor = Color.yellow;
    public Color endColor = Color.green;

    [SerializeField]
    private BowShoot arrowImpulseForceAmount;
    [SerializeField]
    private Image fillImage;

    private void Update()
    {
        UpdateFillAndColor();
    }

    private void UpdateFillAndColor()
    {
        var arrowImpulseForceAmountNormalized = arrowImpulseForceAmount.DrawProgress;

        fillImage.fillAmount = arrowImpulseForceAmountNormalized;

        // Update the fill color gradient
        if (arrowImpulseForceAmountNormalized < 0.5f)
        {
            // Example: a draw of 0.25 gives t = 0.5, halfway from the start colour to the middle
            // colour; a draw of 0.75 takes the else branch with t = 0.5, halfway from the middle
            // colour to the end colour.
            var gradientT = arrowImpulseForceAmountNormalized / 0.5f;
            fillImage.color = Color.Lerp(startColor, middleColor, gradientT);
        }
        else
        {
            var gradientT = (arrowImpulseForceAmountNormalized - 0.5f) / 0.5f;
            fillImage.color = Color.Lerp(middleColor, endColor, gradientT);
        }
    }
}
