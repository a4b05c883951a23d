/*
 * A projectile that hides itself once it leaves the screen. On hitting the player it removes one
 * health, plays a sound, spawns pooled smoke and deactivates so the pool can reuse it.
 */
using UnityEngine;

public class Projectiles : MonoBehaviour
{
    private PlayerInfo playerInfo;
    private ObjectPooler objectPooler;
    public float speed;
    public float offset;
    Transform player;
    Vector2 target;
    Vector2 difference;

    void Start()
    {
        playerInfo = FindObjectOfType<PlayerInfo>();
        objectPooler = ObjectPooler.Instance;
    }
    void OnBecameInvisible()
    {
        this.gameObject.SetActive(false);
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // setPlayerHealth subtracts its argument, so passing 1 costs one heart.
            playerInfo.setPlayerHealth(1);
            FindObjectOfType<AudioManager>().Play("burger");
            objectPooler.spawnFromPool("smoke", this.gameObject.transform.position, Quaternion.identity);
            this.gameObject.SetActive(false);
        }
  }
}
