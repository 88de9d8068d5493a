/*
 * Sets the game loop manager's tutorial flag while a Player-tagged collider is inside this
 * trigger, and clears it on exit.
 */
using UnityEngine;

public class TutorialZone : MonoBehaviour
{
    [SerializeField] private GameLoopManager gameLoopManager;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
            gameLoopManager.inTutorial = true;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
            gameLoopManager.inTutorial = false;
    }
}
