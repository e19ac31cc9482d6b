/*
 * One inspector-configured sound; AudioManager copies these settings into a runtime AudioSource
 * stored in source.
 */
using UnityEngine.Audio;
using UnityEngine;

[System.Serializable]
public class Sounds
{
    public string name;

    public AudioClip clip;

    [Range(0.0f, 1.0f)]
    public float volume;
    [Range(.1f, 3f)]
    public float pitch;

    public bool loop;

    public bool mute = false;

    [HideInInspector]
    public AudioSource source;

}
