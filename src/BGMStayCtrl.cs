/*
 * Starts the MasterAudio playlist named by MusicName 0.1 s after the object starts, whenever the
 * only playlist controller is idle or holds a different playlist.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class BGMStayCtrl : MonoBehaviour
{
    public string MusicName = "Cover";

    void Start()
    {
        Invoke("PlayBGM", 0.1f);
    }

    [ContextMenu("PlayBGM")]
    void PlayBGM()
    {
        if (MasterAudio.OnlyPlaylistController.PlaylistState!=PlaylistController.PlaylistStates.Playing) 
        {
            MasterAudio.StartPlaylist(MusicName);
        }
        if (MasterAudio.OnlyPlaylistController.PlaylistName!=MusicName)
        {
            MasterAudio.StartPlaylist(MusicName);
        }
    }
}
