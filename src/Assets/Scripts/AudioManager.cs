/*
 * Keeps one shared AudioManager that owns an AudioSource for each configured Sound and plays or
 * stops them by name. Awake sets the static instance, keeps the object across scene loads and
 * creates the sources, so the other methods rely on Awake having run. Every play call sets the
 * source volume to the sound's own volume times masterVolume.
 */
using UnityEngine;
using System;

[Serializable]
public class Sound {

    public AudioClip clip;
    public string name;

    [Range(0f, 1f)]
    public float volume;

    [Range(.1f, 3f)]
    public float pitch;

    public bool loop;

    [HideInInspector]
    public AudioSource source;
}


public class AudioManager : MonoBehaviour
{
    public float masterVolume = 1;

    public static AudioManager audioManager;

    public Sound[] sounds;

    public string[] enemySounds;

    void Awake()
    {

        if (audioManager != null)
        {
            Destroy(gameObject);
        }
        else
        {
            audioManager = this;
        }
        DontDestroyOnLoad(gameObject);
        // Each Sound gets its own AudioSource on this object, and volume and pitch are applied
        // later by the play calls.
        foreach (Sound sound in sounds)
        {
            sound.source = gameObject.AddComponent<AudioSource>();
            sound.source.clip = sound.clip;

            sound.source.loop = sound.loop;
        }
    }

    public void changeVolume(float newVolume)
    {
        masterVolume = newVolume;
        foreach (Sound s in sounds)
        {
            // Example: a masterVolume of 0.5 and a sound volume of 0.8 give a source volume of
            // 0.4.
            s.source.volume = masterVolume * s.volume;
        }
    }

    public Sound findSound(string searchName)
    {
        // Returns the first Sound whose name matches exactly, or null when no Sound matches.
        return Array.Find(sounds, sound => sound.name == searchName);
    }

    public void playSound(string searchName)
    {
        Sound s = findSound(searchName);
        if(s == null)
        {
            Debug.LogWarning("Oopsie Woopsie, looks like the sound you are trying to play is a monkey");
            return;
        }
        s.source.volume = s.volume * masterVolume;
        s.source.pitch = s.pitch;
        s.source.Play();
    }

    public void playOneSound(string searchName)
    {
        Sound s = findSound(searchName);
        if (s == null)
        {
            Debug.LogWarning("Oopsie Woopsie, looks like the sound you are trying to play is a monkey");
            return;
        }
        s.source.volume = s.volume * masterVolume;
        s.source.pitch = s.pitch;
        // PlayOneShot layers the clip over whatever the source is already playing, while Play
        // restarts it.
        s.source.PlayOneShot(s.clip);
    }

    public void stopSound(string searchName)
    {
        Sound s = findSound(searchName);
        if (s == null)
        {
            Debug.LogWarning("Oopsie Woopsie, looks like the sound you are trying to play is a monkey");
            return;
        }
        s.source.Stop();
    }

    public void stopEnemySounds()
    {
        // Names in enemySounds with no matching Sound only log a warning and are skipped.
        foreach(string name in enemySounds)
        {
            stopSound(name);
        }
    }
}
