/*
 * Drives an enemy that chases the object tagged "Player" on the NavMesh. Within melee range it
 * stops, plays an attack, and damages the player only if they are still in range when the attack
 * ends. A coroutine refreshes the chase destination every half second, and Update starts at most
 * one attack coroutine at a time, guarded by _isAttacking. SphereAttack is the only Attack here;
 * it fades in a sphere around the enemy over one second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class EnemyAI : MonoBehaviour
{
    [SerializeField]
    private NavMeshAgent enemyAgent;
    private Transform _playerTransform;
    private PlayerHealth _playerHealth;

    /// <summary>
    /// Recomputed on every read, so the range checks before and after the attack both see the
    /// player's current position.
    /// </summary>
    private Vector3 DistanceToPlayer => _playerTransform.position - transform.position;

    [SerializeField]
    private float meleeAttackRange = 10f;

    private bool _isAttacking;

    [SerializeField]
    private Material sphereAttackMaterial;

    private Attack _attack;

    private void Start()
    {
        _attack = new SphereAttack(this, sphereAttackMaterial);
        // The player is found by tag twice, so an object tagged Player carrying PlayerHealth must
        // exist when Start runs.
        _playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        _playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();

        StartCoroutine(UpdateDestination(0.5f));
    }

    private void Update()
    {
        if (_isAttacking)
        {
            return;
        }

        // Compares squared lengths to avoid a square root; with the default range of 10, the
        // squared distance must be at most 100.
        if (DistanceToPlayer.sqrMagnitude <= meleeAttackRange * meleeAttackRange)
        {
            StartCoroutine(InitiateAttack());
        }
    }

    private IEnumerator UpdateDestination(float interval)
    {
        // Continuously update the agent's destination to the player's position.
        while (true)
        {
            enemyAgent.SetDestination(_playerTransform.position);
            yield return new WaitForSeconds(interval);
        }
    }

    private IEnumerator InitiateAttack()
    {
        // Set before the first yield, so Update starts no further attack while this one runs.
        _isAttacking = true;
        enemyAgent.isStopped = true;

        // Waits for the whole attack animation (one second for SphereAttack) before the hit check
        // below.
        yield return StartCoroutine(_attack.StartAttack());

        // Attack
        if (DistanceToPlayer.sqrMagnitude <= meleeAttackRange * meleeAttackRange)
        {
            _playerHealth.TakeDamage(_attack.Damage);
        }

        // One second of recovery before the agent moves again and a new attack can begin;
        // UpdateDestination keeps setting destinations meanwhile, but the stopped agent stays put.
        yield return new WaitForSeconds(1f);
        enemyAgent.isStopped = false;
        _isAttacking = false;
    }
}

internal abstract class Attack
{
    protected GameObject AttackObject;
    public abstract float Damage { get; }
    public abstract IEnumerator StartAttack();
}

internal class SphereAttack : Attack
{
    private readonly Material _material;
    public override float Damage => 1f;
    /// <summary>
    /// Starting and ending opacity of the sphere's material during an attack.
    /// </summary>
    private readonly (float, float) _materialAlpha = (0.2f, 0.7f);

    public SphereAttack(EnemyAI attacker, Material material)
    {
        AttackObject = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        // The collider is disabled, so the sphere is only visual; damage comes from the distance
        // check in EnemyAI.
        AttackObject.GetComponent<SphereCollider>().enabled = false;
        AttackObject.transform.SetParent(attacker.transform);
        AttackObject.transform.position = attacker.transform.position;
        AttackObject.transform.localScale = new Vector3(5f, 5f, 5f);
        // Uses a copy of the given material, so fading this sphere leaves the shared asset and
        // other enemies' spheres unchanged.
        _material = new Material(material);

        AttackObject.GetComponent<Renderer>().material = _material;
        AttackObject.SetActive(false);
    }

    public override IEnumerator StartAttack()
    {
        AttackObject.SetActive(true);

        var elapsed = 0f;
        var color = _material.color;
        const float attackDuration = 1f;

        while (elapsed < attackDuration)
        {
            elapsed += Time.deltaTime;
            // On the last frame, elapsed divided by duration can go past 1, but Mathf.Lerp clamps,
            // so the alpha ends at 0.7.
            var newAlpha = Mathf.Lerp(_materialAlpha.Item1, _materialAlpha.Item2, elapsed / attackDuration);
            color.a = newAlpha;
            _material.color = color;

            yield return null; // Wait for the next frame
        }

        // Resets the material to red at the starting opacity for the next attack, replacing
        // whatever colour it had.
        _material.color = new Color(1, 0, 0, _materialAlpha.Item1);
        AttackObject.SetActive(false);
    }
}
