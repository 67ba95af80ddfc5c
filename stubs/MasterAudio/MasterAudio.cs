// Stand-in for DarkTonic MasterAudio: sound and playlist calls play nothing; the playlist state and the mute settings are kept.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        static PlaylistController controller;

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
        }

        public static void TriggerRandomPlaylistClip()
        {
        }

        public static void TriggerNextPlaylistClip()
        {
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
