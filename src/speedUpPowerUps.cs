/*
 * A speed pickup. On collection it flags the player as powered up, attaches a visual, spawns a
 * pooled effect and adds speedUpEffect to movement speed. After fifteen seconds it subtracts the
 * same amount, clears the flag, and destroys the visual and itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class speedUpPowerUps : PowerUps
{
    private ObjectPooler objectPooler;
    private PlayerInfo playerInfo;
    public GameObject speedUp;
    public GameObject effect;
    public float speedUpEffect;
    private float tempSpeed;

    void Start()
    {
        playerInfo = FindObjectOfType<PlayerInfo>();
        objectPooler = ObjectPooler.Instance;
        speedUpEffect = 4.0f;
        duration = 15f;
        tempSpeed = 0.0f;
    }

    public override IEnumerator pickUp(Collider2D player)
    {
        playerInfo.setInPowerUP(true);

        GameObject newSpeedUp = Instantiate(speedUp, player.transform.localPosition, Quaternion.identity);
        objectPooler.spawnFromPool("speedEffect", player.transform.localPosition, Quaternion.identity);
        newSpeedUp.transform.SetParent(player.transform);
        // Adds the bonus to the current speed, so 7 becomes 11.
        tempSpeed = playerInfo.getPlayerMovementSpeed() + speedUpEffect;
        playerInfo.setPlayerMovementSpeed(tempSpeed);
        this.GetComponent<SpriteRenderer>().enabled = false;
        this.GetComponent<Collider2D>().enabled = false;
        yield return new WaitForSeconds(duration);
        // Subtracting the bonus, rather than restoring a saved value, keeps any other speed
        // changes made in the meantime; 11 minus 4 returns to 7.
        tempSpeed = playerInfo.getPlayerMovementSpeed() - speedUpEffect;
        playerInfo.setPlayerMovementSpeed(tempSpeed);
        playerInfo.setInPowerUP(false);
        Debug.Log("DESTROY PLS");
        Destroy(newSpeedUp);
        Destroy(gameObject);
    }
}
