/*
 * After other updates each frame, turns this object about its up axis so its forward axis points
 * away from the main camera, horizontally only.
 */
using UnityEngine;

public class OrientToCamera : MonoBehaviour
{
    private Camera _mainCam;

    private void OnEnable()
    {
        _mainCam = Camera.main;
        if (_mainCam == null)
        {
            print("Camera not found");
        }
    }

    private void LateUpdate()
    {
        // Uses this object's own height, so it turns without tilting toward the camera.
        var targetPosition = new Vector3(_mainCam.transform.position.x, transform.position.y,
            _mainCam.transform.position.z);
        transform.LookAt(targetPosition);
        // LookAt aims the forward axis at the camera, then the 180-degree turn about the up axis
        // points it away.
        transform.RotateAround(transform.position, transform.up, 180);
    }
}
