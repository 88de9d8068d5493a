/*
 * Moves a CharacterController each frame from the Horizontal and Vertical axes, using the running
 * speed while Left Shift is held, plus a constant downward step for gravity.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
[AddComponentMenu("Control Script/Movement")]

public class Movement : MonoBehaviour
{
    [SerializeField]
    private float movingSpeed = 10f;
    [SerializeField]
    private float runningSpeed = 17f;
    [SerializeField]
    private float gravity = -9.8f;

    [SerializeField]
    private CharacterController charController;

    private float _speed;

    // Update is called once per frame
    private void Update()
    {
        _speed = Input.GetKey(KeyCode.LeftShift) ? runningSpeed : movingSpeed;

        var deltaX = Input.GetAxis("Horizontal") * _speed * Time.deltaTime;
        var deltaZ = Input.GetAxis("Vertical") * _speed * Time.deltaTime;
        var movement = new Vector3(deltaX, 0, deltaZ);
        // Keeps diagonal movement from being faster than straight movement: at speed 10 with both
        // axes at 1, the 1.41x step is cut back to 10 * deltaTime.
        movement = Vector3.ClampMagnitude(movement, _speed * Time.deltaTime);
        // Added after the clamp so gravity is not limited by it; the fall speed is fixed rather
        // than accelerating.
        movement.y = gravity * Time.deltaTime;

        // Converts from local to world space so input moves the object relative to the way it
        // faces.
        movement = transform.TransformDirection(movement);

        charController.Move(movement);
    }
}
