/*
 * Tracks when a tank has landed on terrain and been touched by the player, and removes it with a
 * pooled explosion in one of three ways. The turret reads and clears collisionPlayerCheck and
 * groundedCheck to gate each shot, while playerTouched and landed drive the lifetime timers here.
 * Once landed, the tank lasts 0.1 seconds after a player touch or 3 seconds otherwise, and it goes
 * at once when no boss is found.
 */
using UnityEngine;

public class tankCollisonCheck : MonoBehaviour
{
    private ObjectPooler objectPooler;
    private bool collisionPlayerCheck;
    private bool groundedCheck;
    private bool playerTouched;
    private bool landed;
    private float lifeTime = .1f;
    private float lifeTimeWithoutOthers = 3f;

    /// <summary>
    /// Clears only the shot flags on reuse; the timers and the touched and landed flags are reset on
    /// each exit path below.
    /// </summary>
    private void OnEnable()
    {
        collisionPlayerCheck = false;
        groundedCheck = false;
    }

    void Start()
    {
        objectPooler = ObjectPooler.Instance;
    }

    void Update()
    {
        // The short timer needs both a touch and a landing, while a landed, untouched tank counts
        // down the 3-second timer instead; before landing, neither timer runs.
        if (playerTouched == true && landed == true)
        {
            lifeTime -= Time.deltaTime;
        } else if (landed == true)
        {
            lifeTimeWithoutOthers -= Time.deltaTime;
        }

        // Every exit resets the timers and flags before deactivating, so a reused copy starts
        // fresh; only the touch timeout plays the sound.
        if (lifeTime <= 0)
        {
            lifeTime = 0.1f;
            lifeTimeWithoutOthers = 3f;
            playerTouched = false;
            landed = false;
            FindObjectOfType<AudioManager>().Play("tank");
            objectPooler.spawnFromPool("tankExplode", transform.position, transform.rotation);
            this.gameObject.SetActive(false);
        } else if (!GameObject.FindGameObjectWithTag("boss"))
        {
            lifeTime = 0.1f;
            lifeTimeWithoutOthers = 3f;
            playerTouched = false;
            landed = false;
            objectPooler.spawnFromPool("tankExplode", transform.position, transform.rotation);
            this.gameObject.SetActive(false);
        } else if (lifeTimeWithoutOthers <= 0)
        {
            lifeTime = 0.1f;
            lifeTimeWithoutOthers = 3f;
            playerTouched = false;
            landed = false;
            objectPooler.spawnFromPool("tankExplode", transform.position, transform.rotation);
            this.gameObject.SetActive(false);
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            collisionPlayerCheck = true;
            playerTouched = true;
        }
    }

    public void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "terrain")
        {
            groundedCheck = true;
            landed = true;
        }
    }

    /// <summary>
    /// Read by the turret, which clears both flags after each shot.
    /// </summary>
    public bool getCollisionPlayerCheck()
    {
        return collisionPlayerCheck;
    }

    public bool getGroundedCheck()
    {
        return groundedCheck;
    }

    public void setCollisionPlayerCheck(bool collision)
    {
        collisionPlayerCheck = collision;
    }

    public void setGroundedCheck(bool collision)
    {
        groundedCheck = collision;
    }
}
