/*
 * Drives one level button on the level select screen. SetLock and SetUnLock set the lock image,
 * the star group's scale, the level text and the star sprites, and SetAdditionUnlock chooses
 * between them from the level data's unlock flag. OnClick plays a click sound, and on an unlocked
 * icon stores the level as the user's current level, loads the ingame scene through the Loading
 * scene when the check gate allows it, and fires onUnlockClick. On a locked icon it fires
 * onlockClick. The check flag objects are switched by ToggleChecked to mark the selected level.
 */
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class LevelIcon : MonoBehaviour
{
    public GDELevelData _data;
    public Text levelText;
    public Image lockimage;
    public Image[] stars;
    public Image star;
    public Sprite lightStar;
    public Sprite darkStar;
    public int level;
    public int starCount;
    public bool islock;
    public bool requireCheckToLoadLevel;

    /// <summary>
    /// With no check flags this returns true, so the gate in OnClick passes; otherwise only the
    /// first entry's active state counts.
    /// </summary>
    private bool currentCheckFlag
    {
        get
        {
            if (checkFlagList.Count == 0)
                return true;
            else
                return checkFlagList[0].activeSelf;
        }
    }

    public bool hideLevelNumberInLock = true;
    public UnityEvent onUnlockClick = new UnityEvent();
    public UnityEvent onlockClick = new UnityEvent();

    public List<GameObject> checkFlagList = new List<GameObject>();

    public void ToggleChecked(bool flag)
    {
        for (int i = 0; i < checkFlagList.Count; i++)
        {
            if (checkFlagList[i] != null && checkFlagList[i].activeSelf != flag)
                checkFlagList[i].SetActive(flag);
        }
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetLock()
    {
        islock = true;
        lockimage.enabled = true;
        // Scaling the star group to zero hides it without disabling it, and SetUnLock brings it
        // back at scale one.
        star.transform.localScale = Vector3.zero;
        levelText.text = "" + level;
        // The flag hides the level number while the level is locked.
        if (hideLevelNumberInLock)
        {
            levelText.enabled = false;
            levelText.text = "" + level;
        }

    }

    public void SetUnLock()
    {
        islock = false;
        lockimage.enabled = false;
        star.transform.localScale = Vector3.one;
        levelText.enabled = true;
        levelText.text = "" + level;
        // The first starCount stars are lit and the rest are dark, so starCount 2 with three stars
        // lights indexes 0 and 1. Without a lightStar sprite, a lit star is tinted white instead.
        for (int i = 0; i < stars.Length; i++)
        {
            if (i < starCount)
            {
                if (lightStar == null)
                {
                    stars[i].color = Color.white;
                }
                else
                {
                    stars[i].sprite = lightStar;
                }
            }
            else
            {
                // A dark star uses darkStar when it is set, turns grey when neither sprite is set,
                // and is hidden when only lightStar is set.
                if (darkStar != null)
                {
                    stars[i].sprite = darkStar;
                }
                else if (lightStar == null && darkStar == null)
                {
                    stars[i].color = new Color(0.3f, 0.3f, 0.3f, 1);
                }
                else
                {
                    stars[i].gameObject.SetActive(false);
                }
            }
        }
    }

    public void OnClick()
    {
        MasterAudio.PlaySound("Menu_Click01");
        if (!islock)
        {
            Main.Sington().GetUserData().nowlevel = level;

            // With requireCheckToLoadLevel on, a click on an icon whose first check flag is
            // inactive only records the level and fires onUnlockClick, so loading needs the flag
            // to be active already.
            if (!requireCheckToLoadLevel || currentCheckFlag)
            {
                Loading.LoadScene("ingame", "Loading");
                GoogleAnalyticsV4.instance.LogEvent("PlayLevel", "Level" + level, "money", 0);
            }

            EventInvoke(onUnlockClick);
        }
        else
        {
            EventInvoke(onlockClick);
        }
    }

    public void EventInvoke(UnityEvent action)
    {
        if (action != null)
        {
            action.Invoke();
        }
    }

    public void SetAdditionLock()
    {
        SetLock();
        lockimage.enabled = true;
    }

    public void SetAdditionUnlock()
    {
        // On unlock the icon falls back to its own data's unlock flag rather than being forced
        // open.
        if (_data.isunlcok)
        {
            SetUnLock();
        }
        else
        {
            SetLock();
        }

    }

}
