/*
 * Locks and hides the cursor during play and frees it whenever time scale is zero. It also draws a
 * gray "+" crosshair centred on screen through the immediate-mode GUI while the game runs.
 */
using UnityEngine;

public class StartingConfig : MonoBehaviour
{
    /// <summary>
    /// Built once in CrosshairSetup and reused in every OnGUI call.
    /// </summary>
    private static GUIStyle _style;

    private const int FontSize = 20;

    private void Start()
    {
        CursorSetup();
        CrosshairSetup();
    }

    private void Update()
    {
        CursorUpdate();
    }

    private void OnGUI()
    {
        if (Time.timeScale != 0)
        {
            // Example: on a 1920x1080 screen the 20-pixel box sits at (950, 530), centring the
            // "+".
            GUI.Label(
                new Rect(
                    (Screen.width - FontSize) / 2f,
                    (Screen.height - FontSize) / 2f,
                    FontSize,
                    FontSize
                ),
                "+",
                _style
            );
        }
    }

    private static void CursorSetup()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    private static void CursorUpdate()
    {
        // Checked every frame, so any screen that sets time scale to zero gets a free, visible
        // cursor without calling this class.
        Cursor.visible = Time.timeScale == 0;
        Cursor.lockState = Time.timeScale == 0 ? CursorLockMode.None : CursorLockMode.Locked;
    }

    private static void CrosshairSetup()
    {
        _style = new GUIStyle
        {
            fontSize = FontSize,
            normal = { textColor = Color.gray },
            alignment = TextAnchor.MiddleCenter
        };
    }
}
