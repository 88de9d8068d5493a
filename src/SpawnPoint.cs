/*
 * Spawns the enemy prefab at this object's position and rotation once at Start and then every
 * timeSpawnInterval seconds, with no end.
 */
using System.Collections;
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    [SerializeField]
    private GameObject enemyPrefab;
    [SerializeField]
    private float timeSpawnInterval;

    private void Start()
    {
        StartCoroutine(SpawnEnemy());
    }

    private IEnumerator SpawnEnemy()
    {
        while (true)
        {
            Instantiate(enemyPrefab, transform.position, transform.rotation);
            // WaitForSeconds uses scaled time, so spawning pauses while time scale is zero.
            yield return new WaitForSeconds(timeSpawnInterval);
        }
    }
}
