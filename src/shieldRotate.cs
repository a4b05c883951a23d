using UnityEngine;

/// <summary>
/// Spins its object around the z axis at speed degrees per second.
/// </summary>
public class shieldRotate : MonoBehaviour
{
    private float speed = 50f;
    private float countdown = 0.1f;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0f, 0f, Time.deltaTime * speed);
    }
}
