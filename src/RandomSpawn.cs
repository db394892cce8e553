/*
 * Moves this object to a random SpawnPoints entry at start; integer Range never returns Length.
 */
using UnityEngine;

public class RandomSpawn : MonoBehaviour
{


    public Transform[] SpawnPoints;

    private void Start()
    {
        int randomSpawnPointIndex = Random.Range(0, SpawnPoints.Length);
        transform.position = SpawnPoints[randomSpawnPointIndex].position;
    }


}
