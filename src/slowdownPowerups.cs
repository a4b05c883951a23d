/*
 * A pickup that spawns a slowDown object at the world origin when collected, hides itself, and
 * after fifteen seconds destroys that object and itself. Start caches the burger rigidbodies, a
 * gravity value and a burgerBehaviour reference alongside the timing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class slowdownPowerups : PowerUps
{
    private burgerBehaviour burgerScale;
    public GameObject slowDown;
    public GameObject burger;
    public GameObject bigBurger;
    private Rigidbody2D burgerRigid;
    private Rigidbody2D bigBurgerRigid;
    Vector3 position;
    private float gravityEffect;
    void Start()
    {
        burgerRigid = burger.GetComponent<Rigidbody2D>();
        bigBurgerRigid = bigBurger.GetComponent<Rigidbody2D>();
        gravityEffect = 0.7f;
        duration = 15f;
        // The spawned object appears at the origin, not at the player's position.
        position = new Vector3(0, 0, 0);
        burgerScale = FindObjectOfType<burgerBehaviour>();
    }

    public override IEnumerator pickUp(Collider2D player)
    {
        GameObject blackHole = Instantiate(slowDown, position, Quaternion.identity);
        // Disabling the sprite and collider makes the pickup vanish and keeps it from being
        // collected again while the coroutine waits; destroying it now would stop the coroutine.
        this.GetComponent<SpriteRenderer>().enabled = false;
        this.GetComponent<Collider2D>().enabled = false;
        yield return new WaitForSeconds(duration);
        Debug.Log("IM HEREEE");
        Destroy(blackHole);
        Destroy(gameObject);
    }
}
