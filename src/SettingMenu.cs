/*
 * Settings menu that sends the slider's value straight to the mixer's exposed "volume" parameter
 * and plays the button sound on back.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SettingMenu : MonoBehaviour
{
    public AudioMixer audioMixer;
    
    public Slider slider;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    public void SetVolume(float volume)
    {
        // The value is passed through unchanged, so the slider range must match the units the
        // mixer parameter uses.
        audioMixer.SetFloat("volume", volume);
        
    }

    public void backBtn()
    {
        FindObjectOfType<AudioManager>().Play("button");
    }
}
