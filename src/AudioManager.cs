/*
 * Builds one AudioSource per configured sound and keeps that set alive across scene loads as one
 * shared player. Other scripts set the public selector i and call CheckTheme, which mutes and
 * unmutes three named themes, while Play starts any named sound. Awake builds the sources before
 * Start plays the themes, so that order matters.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    public int i;
    public bool isPlaying = false;
    public Sounds[] sounds;
    /// <summary>
    /// Set by the first instance to wake; every later copy destroys itself.
    /// </summary>
    public static AudioManager instance;

    private AudioSource audioSource;

    void Start()
    {
        // All three themes start together; after this, CheckTheme only changes their mute flags to
        // switch what is heard.
        Play("ThemeGameplay");
        Play("ThemePolice");
        Play("ThemeMenu");
    }
    void Awake()
    {
        if (instance == null)
            instance = this;
        else
        {
            Destroy(gameObject);
            // Returning stops the copy from adding its own sources to an object that is about to
            // be destroyed.
            return;
        }

        DontDestroyOnLoad(gameObject);

        foreach (Sounds s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
            s.source.mute = s.mute;
        }

        CheckTheme();
    }

    public void CheckTheme()
    {
        // Selector values: 0 plays the gameplay theme only, 1 mutes all three, 2 plays the police
        // theme only, 3 plays the menu theme only; any other value leaves every mute flag as it
        // was.
        if (i == 0)
        {
            MuteTheme ("ThemePolice");
            MuteTheme ("ThemeMenu");
            unMuteTheme ("ThemeGameplay");
        }
        if (i == 1)
        {
            MuteTheme ("ThemePolice");
            MuteTheme ("ThemeGameplay");
            MuteTheme ("ThemeMenu");
        }

        if (i == 2)
        {
            MuteTheme ("ThemeGameplay");
            MuteTheme ("ThemeMenu");
            unMuteTheme ("ThemePolice");
        }

        if (i == 3)
        {
            MuteTheme ("ThemePolice");
            MuteTheme ("ThemeGameplay");
            unMuteTheme ("ThemeMenu");
        }
    }

    public void Play(string name)
    {
        // Array.Find returns the first sound with that name, or null when none matches.
        Sounds s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + name + " not found!");
            return;
        }
        s.source.Play();
    }

    public void MuteTheme(string sound)
    {
        Sounds s = Array.Find(sounds, item => item.name == sound);

        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }

        s.source.mute = true;
    }
    public void unMuteTheme(string sound)
    {
        Sounds s = Array.Find(sounds, item => item.name == sound);

        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }

        s.source.mute = false;
    }
    
}
