using UnityEngine;

/// <summary>
/// Healthy falling food; catching it calls setEggplant, landing just makes smoke.
/// </summary>
public class EggplantBehaviour : MonoBehaviour
{
    //player info
    PlayerInfo playerInfo;
    //object pooler
    ObjectPooler objectPooler;
    //force
    public float force = 7f;

    // Start is called before the first frame update
    void Start()
    {
        playerInfo = FindObjectOfType<PlayerInfo>();

        objectPooler = ObjectPooler.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector2.down * force * Time.deltaTime);
    }


    /// <summary>
    /// Terrain and player hits both spawn smoke and deactivate the object so the pool can reuse it.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "terrain")
        {
            FindObjectOfType<AudioManager>().Play("fruit");
            objectPooler.spawnFromPool("smoke", gameObject.transform.position, Quaternion.identity);
            gameObject.SetActive(false);
        }

        //if player touches it
        else if (other.gameObject.tag == "Player")
        {
            FindObjectOfType<AudioManager>().Play("fruit");
            playerInfo.setEggplant(1);
            objectPooler.spawnFromPool("smoke", gameObject.transform.position, Quaternion.identity);
            gameObject.SetActive(false);
        }
    }


}
