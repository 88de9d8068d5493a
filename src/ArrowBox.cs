/*
 * Shows a hint canvas while an object tagged "Player" is inside this object's trigger collider.
 * While the player stays there, each press of E asks the game-loop singleton to refill arrows.
 */
using UnityEngine;

public class ArrowBox : MonoBehaviour
{
    private bool _playerNearby;
    public Canvas arrowHint;

    private void Start()
    {
        arrowHint.gameObject.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            _playerNearby = true;
            UpdateHint();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            _playerNearby = false;
            UpdateHint();
        }
    }

    private void Update()
    {
        if (_playerNearby && Input.GetKeyDown(KeyCode.E))
        {
            GiveArrows();
        }
    }

    private void UpdateHint()
    {
        arrowHint.gameObject.SetActive(_playerNearby);
    }

    /// <summary>
    /// Goes through GameLoopManager.Instance, so that singleton's Awake must have run before the
    /// player can press E.
    /// </summary>
    private static void GiveArrows()
    {
        GameLoopManager.Instance.RefillArrows();
    }
}
