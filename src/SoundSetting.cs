/*
 * Keeps sound and music mute state in PersistentAudioSettings and applies it to extra AudioSources
 * registered through the static Addition methods. Three static lists hold them. Plain sounds
 * follow the sound mute; music follows the music mute and also pauses or resumes the MasterAudio
 * playlists. Time-freeze sounds are muted while sound is muted or TimeManager.scale is at most
 * 0.01. Instances connect the optional toggles, and a SoundsTimeFreezeChecker instance is created
 * when a time-freeze sound is first registered so that an Update reapplies the freeze state when
 * it changes. OnSetting toggles the Setting tween.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class SoundSetting : MonoBehaviour {
    public Toggle music;
    public Toggle sound;
    bool hasInit;

    /// <summary>
    /// Holds the instance that CheckTimeFreezeCheckerManager creates, so only one is made.
    /// </summary>
    static SoundSetting TimeFreezeChecker;
    bool isSettingOpen;

    /// <summary>
    /// FreshStaticList points these at the static lists themselves.
    /// </summary>
    List<AudioSource> viewAdditionSoundList = new List<AudioSource>();
    List<AudioSource> viewAdditionSoundMuteInTimeFreezeList = new List<AudioSource>();
    List<AudioSource> viewAdditionMusicList = new List<AudioSource>();

    static List<AudioSource> additionSoundList = new List<AudioSource>();
    static List<AudioSource> additionSoundMuteInTimeFreezeList = new List<AudioSource>();
    static List<AudioSource> additionMusicList = new List<AudioSource>();
    /// <summary>
    /// The freeze state last applied; Update acts only when the current state differs from it.
    /// </summary>
    static bool preNotMuteTimeFreeze = false;
	void Start () 
    {
        Init();
	}

    public void Init()
    {
        // Stops a second Init from adding the listeners twice.
        if (hasInit)
        {
            return;
        }
        hasInit = true;
        if (sound != null)
        {
            // isOn is set before AddListener, so the initial value does not call OnSound.
            sound.isOn = !MixerMuted;
            sound.onValueChanged.AddListener(OnSound);
        }
        if (music != null)
        {
            music.isOn = !MusicMuted;
            music.onValueChanged.AddListener(OnMusic);
        }

        FreshStaticList();
    }

    [ContextMenu("FreshStaticList")]
    public void FreshStaticList()
    {
        // References are shared, not copied, so later additions to the static lists also appear
        // here.
        viewAdditionSoundList = additionSoundList;
        viewAdditionSoundMuteInTimeFreezeList = additionSoundMuteInTimeFreezeList;
        viewAdditionMusicList = additionMusicList;
    }

    public static bool TimeFreeze
    {
        get {
            // At most 0.01 counts as frozen, so a scale of 0 or 0.005 freezes and 0.02 does not.
            return TimeManager.scale <= 0.01f;
        }
    }

    public static void CheckTimeFreezeCheckerManager()
    {
        if (TimeFreezeChecker == null)
        {
            TimeFreezeChecker = new GameObject("SoundsTimeFreezeChecker").AddComponent<SoundSetting>();
        }
    }

    void Update()
    {
        // While sound is muted the freeze list is muted anyway, so the freeze state is only
        // reapplied with sound on.
        if (preNotMuteTimeFreeze != TimeFreeze && !MixerMuted)
        {
            CheckTimeScaleAdditionMixerMuted();
        }
    }
    public void OnSound(bool ison)
    {
        MixerMuted = !ison;
    }

    public void OnMusic(bool ison)
    {
        MusicMuted = !ison;
    }

    public void OnSetting()
    {
        if (!isSettingOpen)
        {
            OnOpenSetting();
        }
        else 
        {
            OnCloseSetting();
        }
    }

    void OnOpenSetting()
    {
        isSettingOpen = true;
        UITween.ShowTween("Setting");
    }

    public void OnCloseSetting()
    {
        isSettingOpen = false;
        UITween.HideTween("Setting");
    }

    public static void CheckTimeScaleAdditionMixerMuted()
    {
        if (!MixerMuted)
        {
            preNotMuteTimeFreeze = TimeFreeze;
            if (TimeFreeze)
            {
                ToggleMute(additionSoundMuteInTimeFreezeList, true);
            }
            else
            {
                ToggleMute(additionSoundMuteInTimeFreezeList, false);
            }
        }
    }
    
    public static bool MixerMuted
    {
        get
        {
            return PersistentAudioSettings.MixerMuted == true;
        }
        set
        {
            PersistentAudioSettings.MixerMuted = value;
            ToggleMute(additionSoundList, value);
            // Muting always mutes time-freeze sounds; unmuting leaves them muted while time is
            // frozen.
            if (value || !TimeFreeze)
            {
                ToggleMute(additionSoundMuteInTimeFreezeList, value);
            }
   
        }
    }

    public static void AdditionSoundAudio(AudioSource audio, bool muteInTimeFreeze)
    {
        if (muteInTimeFreeze)
        {
            CheckTimeFreezeCheckerManager();
            // A new time-freeze sound starts muted if sound is muted or time is frozen when it is
            // added.
            AddToList(ref additionSoundMuteInTimeFreezeList, audio, MixerMuted || TimeFreeze);
        }
        else
        {
            AddToList(ref additionSoundList, audio, MixerMuted);
        }
    }

    public static void AdditionSoundAudio(List<AudioSource> audios, bool muteInTimeFreeze)
    {
        if (muteInTimeFreeze)
        {
            CheckTimeFreezeCheckerManager();
            AddToList(ref additionSoundMuteInTimeFreezeList, audios, MixerMuted || TimeFreeze);
        }
        else
        {
            AddToList(ref additionSoundList, audios, MixerMuted);
        }
    }

    public static bool MusicMuted
    {
        get
        {
            return PersistentAudioSettings.MusicMuted == true;
        }
        set
        {
            PersistentAudioSettings.MusicMuted = value;
            // MusicMuted reads back the value just stored.
            ToggleMute(additionMusicList, MusicMuted);
            if (value)
            {
                MasterAudio.PauseAllPlaylists();
            }
            else
            {
                MasterAudio.ResumeAllPlaylists();
            }
        }
    }

    public static void AdditionMusicAudio(AudioSource audio)
    {
        AddToList(ref additionMusicList, audio, MusicMuted);
    }
    
    static void AdditionMusicAudio(List<AudioSource> audios)
    {
        AddToList(ref additionMusicList, audios, MusicMuted);
    }

    static void ToggleMute(List<AudioSource> list, bool mute)
    {
        if (list.Count == 0)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            // Destroyed sources compare equal to null and are skipped, and mute is only written
            // when it would change.
            if (list[i] != null && list[i].mute != mute)
            {
                list[i].mute = mute;
            }
        }
    }
    
    static void AddToList(ref List<AudioSource> list, AudioSource item, bool mute)
    {
        // Destroyed entries are purged before each add so the list holds only live sources.
        RemoveNullElement(ref list);
        if (item != null && !list.Contains(item))
        {
            list.Add(item);
            item.mute = mute;
        }
    }
    static void AddToList(ref List<AudioSource> list, List<AudioSource> items, bool mute)
    {
        RemoveNullElement(ref list);
        for (int i = 0; i < items.Count; i++)
        {
            if(items[i] != null && !list.Contains(items[i]))
            {
                list.Add(items[i]);
            }
        }
        // Applies mute to every passed item, including ones already in the list.
        ToggleMute(items, mute);
    }

    static void RemoveNullElement(ref List<AudioSource> list)
    {
        if (list.Count == 0)
        {
            return;
        }
        // After RemoveAt, i is stepped back so the element that moved into slot i is checked too,
        // e.g. two nulls in a row are both removed.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == null)
            {
                list.RemoveAt(i);
                i--;
            }
        }
    }
}
