using DarkTonic.MasterAudio;
using UnityEngine;

/// <summary>
/// The stored mute state. Each flag is kept in PlayerPrefs and, when read or set, mutes or unmutes the
/// mixer or the playlists.
/// </summary>
public static class SoundSetting
{
    private const string mixerMutedKey = "MixerMuted";
    private const string musicMutedKey = "MusicMuted";

    public static bool MixerMuted
    {
        get { return MasterAudio.MixerMuted = PlayerPrefs.GetInt(mixerMutedKey) == 1; }
        set
        {
            PlayerPrefs.SetInt(mixerMutedKey, value ? 1 : 0);
            MasterAudio.MixerMuted = value;
        }
    }

    public static bool MusicMuted
    {
        get { return MasterAudio.PlaylistsMuted = PlayerPrefs.GetInt(musicMutedKey) == 1; }
        set
        {
            PlayerPrefs.SetInt(musicMutedKey, value ? 1 : 0);
            MasterAudio.PlaylistsMuted = value;
        }
    }
}
