/*
 * Rotates this object from mouse input each frame, turning left and right, up and down, or both
 * depending on the axes mode. The up-down angle is accumulated in its own field and clamped, while
 * the left-right angle is read back from the current local Euler angles. Input is ignored while
 * time scale is zero.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    [SerializeField]
    private float sensitivityHorizontal = 9f;
    [SerializeField]
    private float sensitivityVertical = 6f;
    [SerializeField]
    private float minVert = -60.0f;
    [SerializeField]
    private float maxVert = 60.0f;

    [SerializeField]
    private RotationAxes axes = RotationAxes.MouseXAndY;

    /// <summary>
    /// Kept separately because localEulerAngles reports the X angle in 0 to 360, so looking up
    /// would read as about 350; storing it keeps the -60 to 60 clamp meaningful.
    /// </summary>
    private float _rotationVertical;

    private enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }
    // Update is called once per frame

    private void Update()
    {
        if (Time.timeScale == 0)
        {
            return;
        }

        switch (axes)
        {
            case RotationAxes.MouseX:
                RotateX();
                break;
            case RotationAxes.MouseY:
                RotateY();
                break;
            case RotationAxes.MouseXAndY:
                RotateXY();
                break;
            default:
                break;
        }
    }

    private void RotateX()
    {
        // Turns only left and right, leaving the up-down angle untouched.
        transform.Rotate(0, sensitivityHorizontal * Input.GetAxis("Mouse X"), 0);
    }

    private void RotateY()
    {
        // Moving the mouse up gives a positive Mouse Y, while a positive X rotation tilts down, so
        // the value is subtracted. Example: sensitivity 6 and axis 0.5 lowers the angle by 3
        // degrees, then clamps it to -60 to 60.
        _rotationVertical -= sensitivityVertical * Input.GetAxis("Mouse Y");
        _rotationVertical = System.Math.Clamp(_rotationVertical, minVert, maxVert);

        // Writing all three angles sets any roll to 0.
        var rotationHorizontal = transform.localEulerAngles.y;
        transform.localEulerAngles = new Vector3(_rotationVertical, rotationHorizontal, 0);
    }

    private void RotateXY()
    {
        _rotationVertical -= sensitivityVertical * Input.GetAxis("Mouse Y");
        _rotationVertical = System.Math.Clamp(_rotationVertical, minVert, maxVert);

        // The left-right angle is added to the current angle rather than clamped, so it has no
        // limit.
        var rotationHorizontal = transform.localEulerAngles.y + sensitivityHorizontal * Input.GetAxis("Mouse X");
        transform.localEulerAngles = new Vector3(_rotationVertical, rotationHorizontal, 0);
    }
}
