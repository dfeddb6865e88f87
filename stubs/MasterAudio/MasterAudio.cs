// Stand-in for Master Audio (plays nothing: records the sounds asked for, steps playlists).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Empty here; Master Audio's result reports whether the sound played and which variation it used.
/// </summary>
public class PlaySoundResult
{
}

public static class MasterAudio
{
    // Host-side: names of the sounds played since the last Host.Reset, in order.
    public static readonly List<string> Played = new List<string>();

    public static float MasterVolumeLevel { get; set; } = 1f;

    static MasterAudio()
    {
        Host.OnReset += () => { Played.Clear(); MasterVolumeLevel = 1f; };
    }

    public static bool PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
    {
        if (string.IsNullOrEmpty(sType)) return false;
        Played.Add(sType);
        return true;
    }

    public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
    {
        if (string.IsNullOrEmpty(sType)) return null;
        Played.Add(sType);
        return new PlaySoundResult();
    }

    /// <summary>
    /// Bus calls do nothing here; Master Audio stops or fades the sounds on the named bus.
    /// </summary>
    public static void StopBus(string busName) { }

    public static void FadeBusToVolume(string busName, float newVolume, float fadeTime) { }
}

public class PlaylistController : MonoBehaviour
{
    public static List<PlaylistController> Instances { get; } = new List<PlaylistController>();

    static PlaylistController() { Host.OnReset += Instances.Clear; }

    public List<AudioClip> clips = new List<AudioClip>();
    int current;

    public AudioClip CurrentPlaylistClip => clips.Count == 0 ? null : clips[current];

    public void PlayNextSong() { if (clips.Count > 0) current = (current + 1) % clips.Count; }

    void Awake() { Instances.Add(this); }
    void OnDestroy() { Instances.Remove(this); }
}
