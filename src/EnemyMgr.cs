/*
 * Spawns enemies at random spawn points, keeps a list of live ones and removes them on request.
 * Update counts timeToSpawn down and, while fewer than maxEnemies exist, spawns one and shortens
 * the interval by spawnTimeDecrease. Instance is assigned in Start, so other scripts reach it only
 * after that.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyMgr : MonoBehaviour {

    public static EnemyMgr Instance;

    public float maxEnemies;
    public GameObject player;
    public GameObject defaultEnemy;

    public float spawnTime = 0.0f;
    public float spawnTimeDecrease = 0.0f;

    private List<GameObject> enemies;

    public Transform[] SpawnLocations;

    private float timeToSpawn = 0.0f;

    void Start()
    {
        Instance = this;
        enemies = new List<GameObject>();
    }

	// Update is called once per frame
	void Update () 
    {
        timeToSpawn -= Time.deltaTime;
        if (enemies.Count < maxEnemies && timeToSpawn <= 0.0f)
        {
            SpawnEnemy();
            // With spawnTime 2 and spawnTimeDecrease 0.5, the first spawn comes at once and the
            // next gaps are 1.5, 1, 0.5, then 0 from the clamp.
            spawnTime = Mathf.Max(0.0f, spawnTime - spawnTimeDecrease);
            timeToSpawn = spawnTime;
        }
	}

    public void SpawnEnemy()
    {
        int random = Random.Range(0, SpawnLocations.Length);
        Transform spawn = SpawnLocations[random];
        GameObject enemy = Instantiate(defaultEnemy) as GameObject;
        enemy.transform.position = spawn.position;
        enemy.GetComponent<EnemyAI>().target = player;
        enemies.Add(enemy);
    }

    public void RemoveEnemy(GameObject enemy)
    {
        enemies.Remove(enemy);
        enemy.GetComponent<EnemyAI>().OnDeath();
        GameObject.Destroy(enemy);
    }
}
