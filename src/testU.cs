/*
 * Destroys its object when it collides with anything tagged terrain.
 */
using UnityEngine;

public class testU : MonoBehaviour
{
    private float dropSpeed = 1.0f;
    private int burgerType = 1;

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "terrain")
        {
            Destroy(gameObject);
        }
    }
}
