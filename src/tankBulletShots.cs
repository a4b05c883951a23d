/*
 * A bullet that flies along its local up axis at speed and deactivates when it leaves the screen
 * or hits the boss.
 */
using UnityEngine;

public class tankBulletShots : MonoBehaviour
{
    public float speed = 7f;

    private void OnEnable()
    {
        // Turns the first child back on each time the pooled bullet is enabled, and throws if
        // there is no child.
        transform.GetChild(0).gameObject.SetActive(true);
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector2.up * speed * Time.deltaTime);
    }

    void OnBecameInvisible()
    {
        this.gameObject.SetActive(false);
    }

    public void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "boss")
        {
            this.gameObject.SetActive(false);
        }
    }
}
