// Stand-in for DarkTonic MasterAudio: sound and playlist calls play nothing; the playlist state, its playing clip and the mute settings are kept.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        static PlaylistController controller;

        // The stand-in has no audio files: every playlist counts this many clips.
        const int PlaylistClips = 3;

        // Lives on a kept object, made again on first use after it was destroyed.
        public static PlaylistController OnlyPlaylistController
        {
            get
            {
                if (!controller)
                {
                    GameObject holder = new GameObject("PlaylistController");
                    Object.DontDestroyOnLoad(holder);
                    controller = holder.AddComponent<PlaylistController>();
                }
                return controller;
            }
        }

        public static void PlaySound(string soundGroupName)
        {
        }

        public static void StopAllOfSound(string soundGroupName)
        {
        }

        public static void StartPlaylist(string playlistName)
        {
            OnlyPlaylistController.PlaylistName = playlistName;
            OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Playing;
            OnlyPlaylistController.ClipIndex = 0;
        }

        // Another clip than the one playing.
        public static void TriggerRandomPlaylistClip()
        {
            OnlyPlaylistController.ClipIndex = (OnlyPlaylistController.ClipIndex + Random.Range(1, PlaylistClips)) % PlaylistClips;
        }

        public static void TriggerNextPlaylistClip()
        {
            OnlyPlaylistController.ClipIndex = (OnlyPlaylistController.ClipIndex + 1) % PlaylistClips;
        }

        public static void StopAllPlaylists()
        {
            OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Stopped;
        }

        public static void PauseAllPlaylists()
        {
            if (OnlyPlaylistController.PlaylistState == PlaylistController.PlaylistStates.Playing)
            {
                OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Paused;
            }
        }

        public static void ResumeAllPlaylists()
        {
            if (OnlyPlaylistController.PlaylistState == PlaylistController.PlaylistStates.Paused)
            {
                OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Playing;
            }
        }
    }

    public class PlaylistController : MonoBehaviour
    {
        public enum PlaylistStates
        {
            Stopped,
            Playing,
            Paused
        }

        public string PlaylistName { get; set; } = "";
        public PlaylistStates PlaylistState { get; set; }
        // Which clip of the playlist plays.
        public int ClipIndex { get; set; }
    }

    // The mute settings, kept in PlayerPrefs so they survive a restart.
    public static class PersistentAudioSettings
    {
        public static bool MixerMuted
        {
            get { return PlayerPrefs.GetInt("MA_MixerMuted") == 1; }
            set { PlayerPrefs.SetInt("MA_MixerMuted", value ? 1 : 0); }
        }

        public static bool MusicMuted
        {
            get { return PlayerPrefs.GetInt("MA_MusicMuted") == 1; }
            set { PlayerPrefs.SetInt("MA_MusicMuted", value ? 1 : 0); }
        }
    }
}
