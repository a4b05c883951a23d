/*
 * Spawns copies of a prefab at one randomly chosen spawn point on a timer, and gives subclasses a
 * virtual 2D collision hook to override, plus setters for the timing fields. spawnRate must be
 * called repeatedly, for example each frame, by other code, and it spawns only once Time.time
 * reaches timeToSpawn.
 */
using UnityEngine;

public class BaseObject : MonoBehaviour
{
    public Transform[] spawnPoints;
    public GameObject objectPrefab;
    public float timeToSpawn = 2f;
    public float timeBetweenWaves = 1f;
 
    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// timeToSpawn is an absolute game time, not a delay: with timeBetweenWaves at 1 and a spawn at
    /// time 5.2, the next spawn waits until 6.2.
    /// </summary>
    public void spawnRate()
    {
        if (Time.time >= timeToSpawn)
        {
            spawnObject();
            timeToSpawn = Time.time + timeBetweenWaves;
        }
    }

    public void spawnObject()
    {
        // Integer Random.Range excludes the upper bound, so the index runs from 0 to Length-1 and
        // the loop instantiates one object at the matching point; an empty array spawns nothing.
        int randomSpawnPoint = Random.Range(0, spawnPoints.Length);

        for (int i = 0; i < spawnPoints.Length; i++)
        {
            if (randomSpawnPoint == i)
            {
                Instantiate(objectPrefab, spawnPoints[i].position, Quaternion.identity);
            }
        }
    }

    public virtual void OnCollisionEnter2D(Collision2D collision)
    {

    }

    public void setTimeBetweenWave(float time)
    {
        this.timeBetweenWaves = time;
    }

    public void setTimeToSpawn(float time)
    {
        this.timeToSpawn = time;
    }
}
