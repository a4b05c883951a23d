/*
 * Turns its object off lifetime seconds after each enable. OnEnable runs on every activation, so a
 * reused object gets a new timer each time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class deactivateObject : MonoBehaviour
{
    public float lifetime = 0.5f;

    private void OnEnable()
    {
        StartCoroutine(RemoveAfterSeconds(lifetime, gameObject));
    }

    IEnumerator RemoveAfterSeconds(float seconds, GameObject obj)
    {
        yield return new WaitForSeconds(seconds);
        obj.SetActive(false);
    }

}
