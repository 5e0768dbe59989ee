/*
 * Spawns a UFO at one random spawn point after a random 5-10 second delay, then keeps spawning at
 * a random interval that is picked only once.
 */
using UnityEngine;
using System;

public class Spawn_UFO : MonoBehaviour {

    public Transform[] spawnPositions;
    public GameObject ufo;

	// Use this for initialization
	void Start () {
        InvokeRepeating("SpawnUFO", UnityEngine.Random.Range(5f, 10f), UnityEngine.Random.Range(5f, 10f));
	}
	
	// Update is called once per frame
	void Update () {
	}

    void SpawnUFO()
    {

        int spawn = UnityEngine.Random.Range(0, spawnPositions.Length);
        Instantiate(ufo, spawnPositions[spawn].position, spawnPositions[spawn].rotation);

    }
}
