/*
 * Keeps one persistent audio object that gives each configured Sound its own AudioSource, routed
 * through a shared mixer group, so other scripts can play a clip by name. Awake must run before
 * any Play call, because it creates the sources.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    public AudioMixerGroup audioMixer;

    public Sound[] sounds;

    public static AudioManager instance;

    void Awake ()
    {
        // The first instance wins, and any later copy destroys itself, for example one that comes
        // from reloading a scene that contains it.
        if (instance == null)
            instance = this;
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
            s.source.outputAudioMixerGroup = audioMixer;
        }
    }

    public void Play (string name)
    {
        // The lookup is a linear scan by exact name, and an unknown name only logs a warning.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound" + name + " not found");
            return;
        }
        s.source.Play();
    }
}
