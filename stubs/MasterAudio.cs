// Stand-in for the Master Audio plug-in: keeps what plays and logs what would be heard, since sound
// output is a device.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
        /// <summary>
        /// The sounds playing now, and the playlist that plays (null when none).
        /// </summary>
        public static readonly List<string> PlayingSounds = new List<string>();
        public static string CurrentPlaylist;

        public static bool MixerMuted { get; set; }

        public static bool PlaylistsMuted { get; set; }

        /// <summary>
        /// A muted mixer plays no sound.
        /// </summary>
        public static void PlaySound(string soundGroupName)
        {
            if (MixerMuted)
            {
                return;
            }
            PlayingSounds.Add(soundGroupName);
            Debug.Log("[audio] sound " + soundGroupName);
        }

        public static void StopAllOfSound(string soundGroupName)
        {
            PlayingSounds.RemoveAll(s => s == soundGroupName);
        }

        public static void StartPlaylist(string playlistName)
        {
            CurrentPlaylist = playlistName;
            if (!PlaylistsMuted)
            {
                Debug.Log("[audio] playlist " + playlistName);
            }
        }

        public static void StopPlaylist()
        {
            CurrentPlaylist = null;
        }
    }
}
