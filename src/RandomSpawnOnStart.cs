/*
 * When it starts, moves this object to a randomly chosen object tagged PlayerSpawned, or leaves it
 * in place if there are none.
 */
using UnityEngine;

public class RandomSpawnOnStart : MonoBehaviour
{
    GameObject[] SpawnPosList;

    private void Start()
    {
        SpawnPosList = GameObject.FindGameObjectsWithTag("PlayerSpawned");
        if (SpawnPosList.Length > 0)
        {
            this.transform.position = SpawnPosList[Random.Range(0, SpawnPosList.Length)].transform.position;
        }
    }
}
