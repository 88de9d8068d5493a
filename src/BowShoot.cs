/*
 * Turns a held left mouse button into a bow draw. While the button is held, draw time builds up to
 * a cap and scrubs the ChargeBow animation, and on release an arrow is spawned with impulse and
 * damage scaled by the normalized draw. Arrow availability is checked and spent through
 * GameLoopManager.Instance, and DrawProgress is public for UI to read.
 */
using UnityEngine;

public class BowShoot : MonoBehaviour
{
    [SerializeField]
    private float arrowForce = 30f;
    [SerializeField]
    private ArrowFlight arrowPrefab;
    [SerializeField]
    private Transform arrowSpawnPoint;
    [SerializeField]
    private Animator animator;

    private readonly Quaternion _arrowPrefabRotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
    private bool _isHolding;

    private const float DrawSpeed = 1f;
    private const float DrawTime = 2f;

    private float _drawProgress;

    private const float MinDrawThreshold = 0.2f;

    /// <summary>
    /// Normalized draw in the range 0 to 1; with DrawSpeed 1 and DrawTime 2 a full draw takes two
    /// seconds, so holding for one second gives 0.5.
    /// </summary>
    public float DrawProgress => _drawProgress / DrawTime;

    private int ArrowDamage
    {
        get
        {
            // Example: progress 0.3 gives 1 damage, 0.6 gives 2, and 0.95 or a full draw gives 3.
            return DrawProgress switch
            {
                < 0.5f => 1,
                < 0.9f => 2,
                _ => 3
            };
        }
    }

    private void Start()
    {
        // With speed zero the animator never advances by itself, and Update picks the frame
        // directly through the normalized time passed to Play.
        animator.speed = 0f;
    }

    private void Update()
    {
        // Ignores input while time scale is zero, which is the paused or game-over state.
        if (Time.timeScale == 0)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (GameLoopManager.Instance.CanShoot())
            {
                _isHolding = true;
                _drawProgress = 0f;
            }
        }

        if (_isHolding)
        {
            _drawProgress += Time.deltaTime * DrawSpeed;

            if (_drawProgress >= DrawTime)
            {
                _drawProgress = DrawTime;
            }

            animator.Play("ChargeBow", 0, DrawProgress);
        }

        // A release is handled even if the press was refused; ShootArrow repeats the CanShoot
        // check, and the reset below always returns the bow to frame 0.
        if (Input.GetMouseButtonUp(0))
        {
            ShootArrow(DrawProgress);
            print(DrawProgress);
            _isHolding = false;
            _drawProgress = 0f;
            animator.Play("ChargeBow", 0, 0);
        }
    }

    private void ShootArrow(float chargeForce)
    {
        // A release under 0.2 normalized draw (under 0.4 seconds held) fires nothing and spends no
        // arrow.
        if (!GameLoopManager.Instance.CanShoot() || chargeForce < MinDrawThreshold)
        {
            return;
        }

        GameLoopManager.Instance.UpdateReleasedArrow();

        // Applies the same 90-degree X offset ArrowFlight uses in flight. The impulse is
        // arrowForce times chargeForce, for example 30 * 0.5 = 15 along the spawn point's forward
        // axis.
        var arrow =
            Instantiate(arrowPrefab, arrowSpawnPoint.position, arrowSpawnPoint.rotation * _arrowPrefabRotation);
        arrow.Damage = ArrowDamage;
        arrow.gameObject.GetComponent<Rigidbody>()
            ?.AddForce(arrowSpawnPoint.forward * (arrowForce * chargeForce), ForceMode.Impulse);
    }
}
