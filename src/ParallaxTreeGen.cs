/*
 * Scrolls trees sideways for a parallax backdrop: existing children and every spawned tree get an
 * x velocity of 1 - parallaxEffect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParallaxTreeGen : MonoBehaviour
{
    public GameObject treePrefab;
    public float parallaxEffect;

    public float minTreeSpawnTime = 1;
    public float maxTreeSpawnTime = 5;
    public bool waitingToSpawn;

    // Start is called before the first frame update
    void Start()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(1 - parallaxEffect, 0, 0);
        }
    }

    void FixedUpdate()
    {
        // waitingToSpawn lets only one spawn coroutine wait at a time, e.g. a range of 1 to 5
        // places each tree 1 to 5 seconds after the previous one.
        if (!waitingToSpawn)
        {
            float time = UnityEngine.Random.Range(minTreeSpawnTime, maxTreeSpawnTime);
            StartCoroutine(spawnTree(time));
            waitingToSpawn = true;
        }
    }

    IEnumerator spawnTree(float _time)
    {
        yield return new WaitForSeconds(_time);
        GameObject theTree = (GameObject)Instantiate(treePrefab, gameObject.transform);
        theTree.GetComponent<Rigidbody2D>().velocity = new Vector3(1 - parallaxEffect, 0, 0);
        waitingToSpawn = false;
    }
}
