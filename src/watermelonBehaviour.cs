/*
 * A falling watermelon that moves down at force units per second. Hitting terrain or the player
 * plays a sound, spawns pooled smoke and deactivates it, and only a player hit adds one to the
 * watermelon count.
 */
using UnityEngine;

public class watermelonBehaviour : MonoBehaviour
{
    private PlayerInfo playerInfo;
    private ObjectPooler objectPooler;
    public float force = 7;

    void Start()
    {
       // Looks up the player component once and caches it for later hits.
       playerInfo = FindObjectOfType<PlayerInfo>();
        objectPooler = ObjectPooler.Instance;
    }

    void Update()
    {
        transform.Translate(Vector2.down * force * Time.deltaTime);
    }
    public void OnTriggerEnter2D(Collider2D other)
  {
        if (other.gameObject.tag == "terrain")
        {
            FindObjectOfType<AudioManager>().Play("fruit");
            objectPooler.spawnFromPool("smoke", this.gameObject.transform.position, Quaternion.identity);
            this.gameObject.SetActive(false);
        }

        // Deactivating in the first branch does not skip this check, but a collider has one tag,
        // so at most one branch runs.
        if (other.gameObject.tag == "Player")
        {
            FindObjectOfType<AudioManager>().Play("fruit");
            playerInfo.setWatermelon(1);
            objectPooler.spawnFromPool("smoke", this.gameObject.transform.position, Quaternion.identity);
            this.gameObject.SetActive(false);
        }
}
}
