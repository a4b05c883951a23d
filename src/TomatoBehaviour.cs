/*
 * A falling tomato that moves down at force units per second. On reaching terrain or the player it
 * plays a sound, spawns pooled smoke and deactivates, and only a player hit adds one to the tomato
 * tally.
 */
using UnityEngine;

public class TomatoBehaviour : MonoBehaviour
{
    private PlayerInfo playerInfo;
    private ObjectPooler objectPooler;
    public float force = 7;

    void Start()
    {
        playerInfo = FindObjectOfType<PlayerInfo>();
        objectPooler = ObjectPooler.Instance;
    }

    void Update()
    {
        // Translate moves the object in local space without physics, and multiplying by deltaTime
        // keeps the speed independent of frame rate.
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

        // Both checks run separately, but a collider has only one tag, so at most one branch runs
        // per contact.
        if (other.gameObject.tag == "Player")
        {
            FindObjectOfType<AudioManager>().Play("fruit");
            playerInfo.setTomato(1);
            objectPooler.spawnFromPool("smoke", this.gameObject.transform.position, Quaternion.identity);
            this.gameObject.SetActive(false);
        }
    }
}
