/*
 * Moves a falling pickup down each frame. On touching terrain or the player it plays the water
 * sound, spawns a water splash and deactivates. Only the player touch also calls setHealthyMeter
 * with 2.
 */
using UnityEngine;

public class fruitBehaviour : MonoBehaviour
{
    PlayerInfo playerInfo;
    ObjectPooler objectPooler;
    //force
    public float force = 10f;
    // Start is called before the first frame update
    void Start()
    {
        playerInfo = FindObjectOfType<PlayerInfo>();

        objectPooler = ObjectPooler.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime keeps the fall at force units per second in local space, whatever
        // the frame rate.
        transform.Translate(Vector2.down * force * Time.deltaTime);
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "terrain")
        {
            FindObjectOfType<AudioManager>().Play("water");
            // The splash is spawned before deactivation, while this object's position is still
            // current.
            objectPooler.spawnFromPool("waterSplash", gameObject.transform.position, Quaternion.identity);
            gameObject.SetActive(false);
        }

        else if (other.gameObject.tag == "Player")
        {
            playerInfo.setHealthyMeter(2);
            FindObjectOfType<AudioManager>().Play("water");
            objectPooler.spawnFromPool("waterSplash", gameObject.transform.position, Quaternion.identity);
            gameObject.SetActive(false);
        }
    }
}
