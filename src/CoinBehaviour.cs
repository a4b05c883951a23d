/*
 * Runs a dropped coin. Touching terrain starts a three-second countdown, after which the coin
 * deactivates. Touching the player adds one coin and deactivates it at once. Both paths reset the
 * timer, so a reused coin starts fresh.
 */
using UnityEngine;

public class CoinBehaviour : MonoBehaviour
{
    PlayerInfo playerInfo;

    float lifeTime = 3f;
    bool timerOn = false;

    int coinValue = 1;
    // Start is called before the first frame update
    void Start()
    {
        playerInfo = FindObjectOfType<PlayerInfo>();
    }

    // Update is called once per frame
    void Update()
    {
        if (timerOn)
        {
            lifeTime -= Time.deltaTime;
        }

        // lifeTime only decreases while timerOn is set, so a coin that has not landed never
        // expires.
        if (lifeTime <= 0)
        {
            lifeTime = 3f;
            timerOn = false;
            gameObject.SetActive(false);
        }
    }

    public void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "terrain")
        {
            timerOn = true;
        }

        if (other.gameObject.tag == "Player")
        {
            lifeTime = 3f;
            timerOn = false;
            playerInfo.setCoinAmount(coinValue);
            gameObject.SetActive(false);
        }
    }
}
