/*
 * Health pickup built on PowerUps. pickUp spawns a heal effect at the player, calls
 * setPlayerHealth with -1, hides the sprite, then destroys the object after duration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class healthPowerUps : PowerUps
{
    PlayerInfo playerInfo;

    ObjectPooler objectPooler;

    public GameObject heart;
    public int tempHealthCount;

    // Start is called before the first frame update
    void Start()
    {
        playerInfo = FindObjectOfType<PlayerInfo>();
        objectPooler = ObjectPooler.Instance;
        duration = 0.15f;
        tempHealthCount = 0;
    }


    public override IEnumerator pickUp(Collider2D player)
    {
        objectPooler.spawnFromPool("healthEffect", player.transform.localPosition, Quaternion.identity);

        playerInfo.setPlayerHealth(-1);
        GetComponent<SpriteRenderer>().enabled = false;
        // The collider is disabled before the wait, so the pickup cannot trigger again during the
        // 0.15-second delay.
        GetComponent<Collider2D>().enabled = false;
        yield return new WaitForSeconds(duration);
        Destroy(gameObject);
    }

}
