/*
 * Blinks a UI Text on a one-second cycle. The text is turned on at half a second and off at one
 * second, when the timer restarts, and OnEnable resets the cycle.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlashingText : MonoBehaviour
{
    float timer;
    private void OnEnable()
    {
        timer = 0f;
    }

    private void Update()
    {
        timer += Time.deltaTime;

        if (timer >= 0.5f)
        {
            GetComponent<Text>().enabled = true;
        }

        if (timer >= 1f)
        {
            GetComponent<Text>().enabled = false;
            timer = 0f;
        }
    }
}
