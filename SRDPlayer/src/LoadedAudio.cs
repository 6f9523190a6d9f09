/*
 * Pairs a loaded AudioClip with the file path it came from; Serializable lets Unity serialize both
 * fields with the owning object.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using SimpleFileBrowser;
using UnityEngine.Localization;
using UnityEngine.UI;

#region LoadedAudio Struct
[Serializable]
struct LoadedAudio
{
    public string path;
    public AudioClip clip;

    public LoadedAudio(string _path, AudioClip _clip)
    {
        path = _path;
        clip = _clip;
    }
}
#endregion
