using UnityEngine;

/// <summary>
/// Follows the player horizontally only, clamped to the level edges.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public Transform player;

    public float minX = -1.68f;
    public float maxX = 1.68f;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        transform.position = new Vector3(Mathf.Clamp(player.position.x, minX, maxX), transform.position.y, transform.position.z);
    }
}
