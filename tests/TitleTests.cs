/*
 * Ui wraps the look-ups the tests share: the player's data and a named data entry from the Main
 * singleton, a UITween's object found even when inactive, and the info window's text. TitleTests
 * start each case from the title scene, set the player's stars or prefs first, then drive the
 * Cover, HelpUI, ExitGame and SoundSetting handlers and check the scene reached, the panels shown
 * and the playlist state. Restart drops every object but keeps saved data, so the cases that call
 * it check what a second start reads back.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using eeGames.Widget;
using GameDataEditor;
using UnityEngine;
using Xunit;

/// <summary>Shared look-ups of the title, garage and purchase tests.</summary>
static class Ui
{
    /// <summary>
    /// The player's data record, read fresh from the Main singleton on each access; the tests set
    /// fields such as nowlevel through it before acting.
    /// </summary>
    public static GDEUserDataData User => Main.Sington().GetUserData();

    /// <summary>
    /// Fetches a custom data entry by its key through TryGetCustom; Stars uses the keys "level1",
    /// "level2" and so on.
    /// </summary>
    public static T Data<T>(string key) where T : IGDEData, new() => Main.Sington().TryGetCustom<T>(key);

    /// <summary>The object of the named UITween, shown or hidden.</summary>
    public static GameObject Tween(string name) => Object.FindObjectsOfType<Transform>().Select(t => t.root).Distinct()
        .SelectMany(r => r.gameObject.GetComponentsInChildren<UITween>(true)).First(t => t.tweenName == name).gameObject;

    /// <summary>
    /// FindObjectOfType returns null when no InfoWindowsCtrl is active, so reading this then throws
    /// a NullReferenceException.
    /// </summary>
    public static string Info => Object.FindObjectOfType<InfoWindowsCtrl>().infoText.text;
}

public class TitleTests : GameTest
{
    /// <summary>
    /// Loads the Cover scene and lets 0.2 s of game time run before looking up Cover, so assertions
    /// see the title after its first frames.
    /// </summary>
    static Cover Title()
    {
        Load("Cover");
        EngineHost.Run(0.2f);
        return Find<Cover>();
    }

    /// <summary>
    /// Writes each value as nowStars of level1, level2 and so on in order; levels past the array
    /// keep their values. Stars(3, 3, 2) gives 8 stars in all, one short of the 9 that open free
    /// mode.
    /// </summary>
    static void Stars(params int[] stars)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            Ui.Data<GDELevelData>("level" + (i + 1)).nowStars = stars[i];
        }
    }

    static void Escape()
    {
        // One frame is stepped after the key press, so the scene has reacted before the next
        // assertion.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
    }

    /// <summary>J01: the first pro-mode start plays level 1, later ones open the garage.</summary>
    [Fact]
    public void ProModeFirstGoesToLevelOneThenToGarage()
    {
        Cover cover = Title();
        // Level 4 and the free-mode pref are set beforehand, so the first pro start shows that it
        // resets both: level 1 and pro mode.
        Ui.User.nowlevel = 4;
        PlayerPrefs.SetInt("IsFreeMode", 1);
        cover.OnProMode();
        EngineHost.Run(3);
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal(1, Ui.User.nowlevel);
        Assert.False(ModeInfo.GetSington().IsInFreeMode());
        // Restart keeps saved data, so the second start knows pro mode was entered once and goes
        // to the garage instead.
        Restart();
        Title().OnProMode();
        EngineHost.Run(3);
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.DoesNotContain("Error", Log);
    }

    /// <summary>J02, C1: free mode shows its panel below 9 stars and opens the garage in free mode from 9.</summary>
    [Fact]
    public void FreeModeLockedUntilNineStars()
    {
        Stars(3, 3, 2);
        Cover cover = Title();
        Assert.True(cover.LockFreemodeImage.activeSelf);
        Assert.False(cover.nomalFreemodeImage.activeSelf);
        cover.OnFreeMode();
        EngineHost.Run(3);
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.True(Ui.Tween("FreeModePanel").activeSelf);
        // 3 + 3 + 3 = 9 stars, set before Restart, which keeps them for the fresh title.
        Stars(3, 3, 3);
        Restart();
        cover = Title();
        Assert.False(cover.LockFreemodeImage.activeSelf);
        Assert.True(cover.nomalFreemodeImage.activeSelf);
        cover.OnFreeMode();
        EngineHost.Run(3);
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.True(ModeInfo.GetSington().IsInFreeMode());
        Assert.Equal(1, PlayerPrefs.GetInt("HaveEnteredFreeMode"));
        Assert.DoesNotContain("Error", Log);
    }

    /// <summary>J03, C2: buying free mode unlocks it and removes ads only once billing succeeds.</summary>
    [Fact]
    public void BuyFreeModeOnlyWhenPaid()
    {
        Cover cover = Title();
        cover.OnFreeMode();
        Assert.Equal("$3.99", cover.freeModeFriceText.text);
        // Without payment the buy changes nothing: the panel and the lock stay and an interstitial
        // ad is open.
        cover.OnRealMoneyBuy();
        EngineHost.Run(0.5f);
        Assert.True(cover.LockFreemodeImage.activeSelf);
        Assert.True(Ui.Tween("FreeModePanel").activeSelf);
        Assert.True(ZallalinSDK.Instance().isAdmobInterstitialOpen);
        // Marks the product as paid, so the second buy goes through and also closes both ads.
        ZallalinSDK.MarkPaid("FreeModeKey_6");
        cover.OnRealMoneyBuy();
        EngineHost.Run(0.5f);
        Assert.False(Ui.Tween("FreeModePanel").activeSelf);
        Assert.False(cover.LockFreemodeImage.activeSelf);
        Assert.False(ZallalinSDK.Instance().isAdmobInterstitialOpen);
        Assert.False(ZallalinSDK.Instance().isAdmobBannerOpen);
        Restart();
        Title().OnFreeMode();
        EngineHost.Run(3);
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    /// <summary>J04: the title and the star bar count the stars towards the 9 that open free mode.</summary>
    [Fact]
    public void StarProgressTowardsFreeMode()
    {
        // 1 + 3 = 4 stars, so the title shows "4" of "/9" and the bar fills 4 / 9, about 0.444.
        Stars(1, 3);
        Cover cover = Title();
        Assert.Equal("4", cover.NowStar[0].text);
        Assert.Equal("/9", cover.DestStar[0].text);
        UnlockStarShow bar = cover.gameObject.GetComponentInChildren<UnlockStarShow>(true);
        Assert.True(bar.gameObject.activeSelf);
        Assert.Equal("Free Mode won't be unlocked until you get 9 stars", bar.ShowHintInfo.text);
        Assert.Equal(4 / 9f, bar.scheduleImage.fillAmount, 3);
        Assert.Equal("4/", bar.nowNum.text);
        // 10 stars is past the 9 needed: the bar hides and its fill shows 1 rather than 10 / 9.
        Stars(3, 3, 3, 1);
        Restart();
        bar = Title().gameObject.GetComponentInChildren<UnlockStarShow>(true);
        Assert.False(bar.gameObject.activeSelf);
        Assert.Equal(1f, bar.scheduleImage.fillAmount);
    }

    /// <summary>J05: help opens from the title and leaves to the title, the level select or the garage.</summary>
    [Fact]
    public void HelpScreenAndItsWaysOut()
    {
        Title().OnHelp();
        EngineHost.Run(2);
        Assert.Equal("Help", Application.loadedLevelName);
        Find<HelpUI>().OnBack();
        EngineHost.Run(2);
        Assert.Equal("Cover", Application.loadedLevelName);
        Find<Cover>().OnHelp();
        EngineHost.Run(2);
        Find<HelpUI>().OnLevel();
        EngineHost.Run(2);
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        Assert.True(Find<LevelSelect>().isActivate);
        Find<LevelSelect>().Back();
        EngineHost.Run(2);
        Assert.Equal("Cover", Application.loadedLevelName);
        // Help is loaded directly here, so its garage exit is checked without going through the
        // title.
        Load("Help");
        Find<HelpUI>().OnGarage();
        EngineHost.Run(3);
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.DoesNotContain("Error", Log);
    }

    /// <summary>J06, C28: Escape opens one quit dialog, No closes it, Yes quits; none while loading or playing.</summary>
    [Fact]
    public void QuitDialogOnEscape()
    {
        Cover cover = Title();
        Escape();
        // The second press must not open a second dialog, which the single-instance check below
        // confirms.
        Escape();
        Assert.Single(Object.FindObjectsOfType<ExitGame>());
        Find<ExitGame>().OnNo();
        // Unity destroys objects at the end of a frame, so a step is needed before the dialog is
        // gone.
        EngineHost.Step();
        Assert.Null(Find<ExitGame>());
        Escape();
        Find<ExitGame>().OnYes();
        Assert.True(EngineHost.QuitRequested);
        // After Yes, pro mode is started to show that Escape opens no dialog on the loading screen
        // or in the level.
        cover.OnProMode();
        EngineHost.Run(1.5f);
        Assert.Equal("Loading", Application.loadedLevelName);
        Escape();
        Assert.Null(Find<ExitGame>());
        EngineHost.Run(2);
        Assert.Equal("ingame", Application.loadedLevelName);
        Escape();
        Assert.Null(Find<ExitGame>());
    }

    /// <summary>J07: the settings panel opens and closes; the sound and music switches mute and pause, and come back as set
    /// after a restart.</summary>
    [Fact]
    public void SoundSettingsSurviveRestart()
    {
        Title();
        SoundSetting set = Find<SoundSetting>();
        Assert.False(set.sound.gameObject.activeInHierarchy);
        set.OnSetting();
        EngineHost.Run(1);
        Assert.True(set.sound.gameObject.activeInHierarchy);
        Assert.True(set.sound.isOn);
        Assert.True(set.music.isOn);
        // Setting a Toggle's isOn fires its change handler, so muting and pausing happen at once,
        // without a click.
        set.sound.isOn = false;
        set.music.isOn = false;
        Assert.True(SoundSetting.MixerMuted);
        Assert.Equal(PlaylistController.PlaylistStates.Paused, MasterAudio.OnlyPlaylistController.PlaylistState);
        set.OnSetting();
        EngineHost.Run(1);
        Assert.False(set.sound.gameObject.activeInHierarchy);
        Restart();
        Title();
        set = Find<SoundSetting>();
        Assert.False(set.sound.isOn);
        Assert.False(set.music.isOn);
        // After the restart only music is switched back on: music unmutes while the mixer stays
        // muted, so the two switches are independent.
        set.music.isOn = true;
        Assert.False(SoundSetting.MusicMuted);
        Assert.True(SoundSetting.MixerMuted);
    }

    /// <summary>J08: the title and garage play the "Cover" playlist, a level plays "InGame".</summary>
    [Fact]
    public void BackgroundMusicFollowsTheScene()
    {
        Title();
        Assert.Equal("Cover", MasterAudio.OnlyPlaylistController.PlaylistName);
        Assert.Equal(PlaylistController.PlaylistStates.Playing, MasterAudio.OnlyPlaylistController.PlaylistState);
        Load("ingame");
        // The 0.2 s run gives the level time to switch playlists before the name is read.
        EngineHost.Run(0.2f);
        Assert.Equal("InGame", MasterAudio.OnlyPlaylistController.PlaylistName);
        Load("Garage");
        EngineHost.Run(0.2f);
        Assert.Equal("Cover", MasterAudio.OnlyPlaylistController.PlaylistName);
    }

    /// <summary>J08: the level's change-music button moves the "InGame" playlist to another clip.</summary>
    [Fact]
    public void ChangeMusicMovesToNextClip()
    {
        Load("ingame");
        EngineHost.Run(0.2f);
        // The clip index is read before the change, so the button must leave the playlist on a
        // different clip.
        int clip = MasterAudio.OnlyPlaylistController.ClipIndex;
        CarParkGameRule.single.ChangeMusic();
        Assert.NotEqual(clip, MasterAudio.OnlyPlaylistController.ClipIndex);
    }
}
