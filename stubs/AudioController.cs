// Stand-in for the ClockStone Audio Toolkit: an AudioController that plays nothing and records what it is asked to do.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A MonoBehaviour of which the scene holds one; DoesInstanceExist tells whether it has woken.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static bool DoesInstanceExist()
    {
        return _instance != null;
    }

    protected virtual void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
    }

    protected virtual void OnDestroy()
    {
        if (ReferenceEquals(_instance, this))
        {
            _instance = null;
        }
    }
}

/// <summary>
/// What Play hands back for one sound.
/// </summary>
public class AudioObject
{
    public AudioObject(string audioID)
    {
        AudioID = audioID;
    }

    public string AudioID { get; private set; }
}

/// <summary>
/// The static calls work whether or not an AudioController is in the scene.
/// </summary>
public class AudioController : SingletonMonoBehaviour<AudioController>
{
    /// <summary>
    /// Every audio ID passed to Play, in order.
    /// </summary>
    public static readonly List<string> Played = new List<string>();

    /// <summary>
    /// The audio IDs played and not stopped since; an ID appears once per Play.
    /// </summary>
    public static readonly List<string> Playing = new List<string>();

    public static bool IsSoundMuted { get; private set; }

    public static bool IsMusicEnabled { get; private set; } = true;

    public static AudioObject Play(string audioID)
    {
        Debug.Log("AudioController.Play(" + audioID + ")" + (IsSoundMuted ? " (muted)" : ""));
        Played.Add(audioID);
        Playing.Add(audioID);
        return new AudioObject(audioID);
    }

    /// <summary>
    /// Stops every playing sound with this ID; false if none was playing.
    /// </summary>
    public static bool Stop(string audioID)
    {
        bool wasPlaying = Playing.RemoveAll(id => id == audioID) > 0;
        Debug.Log("AudioController.Stop(" + audioID + "): " + (wasPlaying ? "stopped" : "was not playing"));
        return wasPlaying;
    }

    public static void MuteSound(bool b)
    {
        Debug.Log("AudioController.MuteSound(" + b + ")");
        IsSoundMuted = b;
    }

    public static void EnableMusic(bool b)
    {
        Debug.Log("AudioController.EnableMusic(" + b + ")");
        IsMusicEnabled = b;
    }
}
