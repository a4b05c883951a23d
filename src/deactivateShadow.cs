/*
 * Grows a shadow in steps from a small size and hides it after lifetime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class deactivateShadow : MonoBehaviour
{
    public Transform shadowTransform;
    public float lifetime = 1.8f;
    float timer = 0.2f;

    private void OnEnable()
    {
        StartCoroutine(RemoveAfterSeconds(lifetime, gameObject));

        shadowTransform = GetComponent<Transform>();
        // Each enable resets the scale to 0.2, and Update then adds 0.1 about every 0.2 seconds.
        // Over the default 1.8 seconds that is roughly nine steps, reaching about 1.1 before
        // deactivation.
        shadowTransform.localScale = new Vector3(0.2f, 0.2f, 0);
    }

    void Update()
    {
        timer -= Time.deltaTime;

        if (timer <= 0)
        {
            shadowTransform.localScale += new Vector3(0.1f, 0.1f, 0);
            timer = 0.2f;
        }
    }

    IEnumerator RemoveAfterSeconds(float seconds, GameObject obj)
    {
        yield return new WaitForSeconds(seconds);
        obj.SetActive(false);
    }

}
