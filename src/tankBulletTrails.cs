/*
 * Deactivates its object once it is no longer visible to any camera.
 */
using UnityEngine;

public class tankBulletTrails : MonoBehaviour
{

    private void OnBecameInvisible()
    {
        this.gameObject.SetActive(false);
    }
}
