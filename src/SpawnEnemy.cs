/*
 * Spawns a random enemy prefab at a randomly chosen child transform of this object. The interval
 * between spawns shrinks as the player's survival time grows.
 */
using UnityEngine;

public class SpawnEnemy : MonoBehaviour
{
    
    int selectedSpawnPoint;
    public float timeSinceLastSpawn;

    int selectedSpawnEnemy;
    public GameObject[] enemies;
    GameObject player;
    PlayerResources playerResources;
    public float spawnRate; // in seconds
    public float extraEnemiesPerSecond; // in seconds
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        playerResources = player.GetComponent<PlayerResources>();
    }

    // Update is called once per frame
    void Update()
    {
        timeSinceLastSpawn += Time.deltaTime;
        // The threshold drops by 0.01 seconds for each second survived: with spawnRate 5 it is 3
        // at time 200, and from 500 onward any frame with nonzero deltaTime spawns an enemy.
        if(timeSinceLastSpawn > spawnRate - (playerResources.time * 0.01))
        {
            SpawnEnemyRandom();
            timeSinceLastSpawn = 0;
        }
    }
    void SpawnEnemyRandom()
    {
        // Integer Random.Range excludes its upper bound, so the index always names an existing
        // child.
        selectedSpawnPoint = Random.Range(0,gameObject.transform.childCount);
        selectedSpawnEnemy = Random.Range(0, enemies.Length);
        int i = 0;
        foreach (Transform child in gameObject.transform)
        {
            if (i == selectedSpawnPoint)
            {
                GameObject temp = Instantiate(enemies[selectedSpawnEnemy]);
                temp.transform.position = child.transform.position;
            }
            i++;
        }
       
    }
}
