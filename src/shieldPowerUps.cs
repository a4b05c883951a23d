/*
 * A shield pickup. On collection it creates a shield as a child of the player and spawns a pooled
 * effect, then hides its own sprite and collider. After ten seconds it destroys both the shield
 * and itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class shieldPowerUps : PowerUps
{
    private ObjectPooler objectPooler;
    public GameObject shield;
    private void Start()
    {
        duration = 10f;
        objectPooler = ObjectPooler.Instance;
    }

    public override IEnumerator pickUp(Collider2D player)
    {
        GameObject newShield = Instantiate(shield, player.transform.localPosition, Quaternion.identity);
        objectPooler.spawnFromPool("shieldEffect", player.transform.localPosition, Quaternion.identity);
        newShield.transform.SetParent(player.transform);
        // Hiding the pickup instead of destroying it keeps the object alive, so the coroutine that
        // runs on it can finish.
        this.GetComponent<SpriteRenderer>().enabled = false;
        this.GetComponent<Collider2D>().enabled = false;
        yield return new WaitForSeconds(duration);
        Destroy(newShield);
        Destroy(gameObject);
    }
}
