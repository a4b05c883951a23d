/*
 * Moves a burger down at a fixed speed. When it hits terrain, a shield or the player, it plays the
 * burger sound, spawns smoke at its position and deactivates itself. Only the player contact also
 * calls setPlayerHealth with 1.
 */
using UnityEngine;

[System.Serializable]
public class burgerBehaviour : MonoBehaviour
{
    //object pooler
    ObjectPooler objectPooler;
    //player info
    PlayerInfo playerInfo;

    //force
    public float force = 8f;

    // Start is called before the first frame update
    void Start()
    {
        objectPooler = ObjectPooler.Instance;

        playerInfo = FindObjectOfType<PlayerInfo>();
    }

    // Update is called once per frame
    void Update()
    {
        // Translate uses local space, so "down" follows the object's rotation, and scaling by
        // deltaTime gives force units per second at any frame rate.
        transform.Translate(Vector2.down * force * Time.deltaTime);
        
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "terrain")
        {
            FindObjectOfType<AudioManager>().Play("burger");
            objectPooler.spawnFromPool("smoke", gameObject.transform.position, Quaternion.identity);
            gameObject.SetActive(false);
        }
        //play sound
        else if (other.gameObject.tag == "shield")
        {
            FindObjectOfType<AudioManager>().Play("burger");
            objectPooler.spawnFromPool("smoke", gameObject.transform.position, Quaternion.identity);
            gameObject.SetActive(false);
        }
        else if (other.gameObject.tag == "Player")
        {
            FindObjectOfType<AudioManager>().Play("burger");
            // This is the only branch that affects the player, so a shield contact removes the
            // burger with no health change.
            playerInfo.setPlayerHealth(1);
            objectPooler.spawnFromPool("smoke", gameObject.transform.position, Quaternion.identity);
            gameObject.SetActive(false);
        }
    }
}
