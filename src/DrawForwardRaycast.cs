/*
 * Draws a red line from this object along its forward axis as a debug aid: 5 units each frame at
 * runtime and 30 units as an editor gizmo.
 */
using UnityEngine;

public class DrawForwardRaycast : MonoBehaviour
{
    private void Update()
    {
        Debug.DrawRay(transform.position, transform.forward * 5.0f, Color.red);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawRay(transform.position, transform.forward * 30.0f);
    }
}
