/*
 * Points a fired arrow along its velocity on each physics step. On its first collision the arrow
 * sticks to whatever it hit, notifies an IArrowReactive on that object, and reports the landing to
 * the game loop.
 */
using UnityEngine;

public class ArrowFlight : MonoBehaviour
{
    public int Damage { get; set; }
    /// <summary>
    /// LookRotation aims the forward axis along the velocity, and this 90-degree X offset is
    /// applied after it to line up the arrow model's long axis.
    /// </summary>
    private readonly Quaternion _rotationDelta = Quaternion.Euler(new Vector3(90f, 0f, 0f));

    private Rigidbody _rb;
    private GameLoopManager _gameLoopManager;

    private bool _isStuck;

    private void Start()
    {
        _gameLoopManager = GameObject.Find("GameManager").GetComponent<GameLoopManager>();
        _rb = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        UpdateRotationInAir();
    }

    private void UpdateRotationInAir()
    {
        if (_rb.isKinematic || _rb.velocity == Vector3.zero)
        {
            return;
        }

        _rb.rotation = Quaternion.LookRotation(_rb.velocity) * _rotationDelta;
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Keeps a second contact from counting a second landing in UpdateShotArrows.
        if (_isStuck)
        {
            return;
        }

        _isStuck = true;
        // Making the body kinematic stops physics from moving it and makes UpdateRotationInAir
        // return early, and parenting makes the arrow follow the object it hit.
        _rb.isKinematic = true;
        transform.SetParent(collision.transform);
        Destroy(GetComponent<Collider>());

        collision.gameObject.GetComponent<IArrowReactive>()?.OnArrowHit(this);

        _gameLoopManager.UpdateShotArrows();
    }
}
