/*
 * Serializable settings for one audio clip, with inspector sliders limiting volume to 0–1 and
 * pitch to 0.1–3.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string Name;
    public AudioClip Clip;
    public bool m_IsSFX = true;
    public bool looping;
    [Range(0f, 1f)] public float volume;
    [Range(.1f, 3f)] public float pitch;
    [HideInInspector] public AudioSource audioSource;
}
