/*
 * Keeps one AudioManager alive across scene loads: the first instance becomes the static instance,
 * and later ones destroy themselves before doing any setup. Each Sound gets its own AudioSource
 * copying its clip, volume, pitch and looping.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;

    public static AudioManager instance;

    void Awake()
    {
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
            s.audioSource = gameObject.AddComponent<AudioSource>();
            s.audioSource.clip = s.Clip;

            s.audioSource.volume = s.volume;
            s.audioSource.pitch = s.pitch;
            s.audioSource.loop = s.looping;
        }
    }

    void Start()
    {
        Play("Background");
    }

    public void Play(string name)
    {
    }
}
