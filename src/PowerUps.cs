/*
 * Base class for pickups. Touching the player plays a sound and runs the virtual pickUp coroutine,
 * which subclasses override. Touching terrain starts a three-second countdown, after which the
 * object is deactivated and the timer reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerUps : MonoBehaviour
{
    private float lifeTime = 3f;
    public float duration;
    private bool timerOn;

    // Update is called once per frame
    void Update()
    {
        if (timerOn == true)
        {
            lifeTime -= Time.deltaTime;
        }

        // The countdown only runs after terrain contact, and lifeTime is reset before deactivation
        // so a reactivated object counts the full 3 seconds again.
        if (lifeTime <= 0)
        {
            lifeTime = 3f;
            timerOn = false;
            this.gameObject.SetActive(false);
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            FindObjectOfType<AudioManager>().Play("powerup");
            StartCoroutine(pickUp(other));
        }

        if (other.gameObject.tag == "terrain")
        {
            timerOn = true;
        }
    }

    /// <summary>
    /// This base version waits zero seconds and does nothing; overrides supply the effect.
    /// </summary>
    public virtual IEnumerator pickUp(Collider2D player)
    {
        yield return new WaitForSeconds(0f);
    }
}
