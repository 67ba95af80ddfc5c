/*
 * Builds the level select window for the user's current scene. Start collects the scene's level
 * data, sizes the page selector, has the list maker create one icon per level and then adds paid
 * locks over the last pages, restoring their state from PlayerPrefs. The confirm dialog keeps the
 * chosen lock in currentAdditionLockItem until OnAdditionLevelUnlock pays for it or the dialog is
 * hidden. Update follows the page selector to refresh the page hint images and the page number.
 */
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class LevelSelect : GameWindowInterface
{

    public LevelListMaker maker;
    public SelectType1 pageSelect;

    public GameObject additionUnlockConfirmRoot;
    public Text confirmDialogPriceText;
    public LevelIconAdditionLock currentAdditionLockItem;

    /// <summary>
    /// unlock one levels set can
    /// also unlock the other sets
    /// </summary>
    public bool unlockAllExtraLevels;

    public LevelIconAdditionLock additionLockPrefab;
    public int[] additionMomeyPrice;

    public UITween WindowAnim;

    public List<LevelIcon> levelButtons = new List<LevelIcon>();

    public List<LevelIconAdditionLock> additionLockList = new List<LevelIconAdditionLock>();

    public Image pageHintImage;

    public Sprite pageActivateSprite;
    public Sprite pageNoActivateSprite;
    public SelectType1 Page;

    public float offectx = 10;
    /// <summary>
    /// Last page index shown by the hints and page number; Update compares it with Page.nowPage to
    /// detect a page change.
    /// </summary>
    private int nowPageIndex = 0;

    private List<Image> pagelist = new List<Image>();
    public PageNumber pagenum;
    public bool isUseHint;


    void Start()
    {

        List<GDELevelData> leveldata = new List<GDELevelData>();
        var db = Main.Sington().GetKeysList<GDELevelData>();
        foreach (var item in db)
        {
            GDELevelData level;
            Main.Sington().GetGameDate().TryGetCustom<string, object, GDELevelData>(item, out level);

            if (level.belongscene == Main.Sington().GetUserData().nowscene)
            {
                leveldata.Add(level);
            }
        }

        // Pages are rounded up, so 23 levels at 9 per page give 3 pages.
        int totlePage=Mathf.CeilToInt((float)leveldata.Count/(float)maker.GetPageCountPer());
        pageSelect.maxPage = totlePage;
        // Opens on the page holding the user's current level.
        pageSelect.nowPage = maker.GetLevelPage(Main.Sington().GetUserData().nowlevel);

        var objs = maker.MakeList(leveldata.Count);
        for (int i = 0; i < leveldata.Count; i++)
        {
            GDELevelData data = leveldata[i];

            LevelIcon icon = objs[i].GetComponent<LevelIcon>();
            levelButtons.Add(icon);
            // Takes the level number from the key after its first five characters, matching the
            // "level" + index keys built in Main.GetNowLevelData, so a key ending in 12 yields 12.
            icon.level = int.Parse(data.Key.Remove(0, 5));
            icon.starCount = data.nowStars;

            icon._data = data;

            icon.SetAdditionUnlock();
        }

        CreatPageNum();
        ToggleChecked();

        if (additionUnlockConfirmRoot != null)
            additionUnlockConfirmRoot.SetActive(false);

        #region Level Addition Lock
        if (additionLockPrefab != null)
        {
            // The prefab stays in the scene as a hidden template, and each lock is a clone under
            // the same parent.
            additionLockPrefab.gameObject.SetActive(false);
            Vector3 offset = Vector3.zero;
            if (pageSelect.moveX)
            {
                offset = pageSelect.pageDistance * Vector3.right;
            }
            else if (pageSelect.moveY)
            {
                offset = pageSelect.pageDistance * Vector3.up;
            }

            for (int i = 0; i < additionMomeyPrice.Length; i++)
            {
                LevelIconAdditionLock lockItem = Instantiate<LevelIconAdditionLock>(additionLockPrefab);
                lockItem.gameObject.SetActive(true);
                lockItem.transform.parent = additionLockPrefab.transform.parent;
                // Locks fill the last pages in order: with maxPage 5 and two prices, lock 0 sits
                // on page 3 and lock 1 on page 4, counting from zero.
                int currentPage = pageSelect.maxPage - (additionMomeyPrice.Length - i);
                lockItem.transform.localPosition = additionLockPrefab.transform.localPosition + offset * currentPage;
                lockItem.transform.localRotation = additionLockPrefab.transform.localRotation;
                lockItem.transform.localScale = additionLockPrefab.transform.localScale;

                lockItem.SetPrice(additionMomeyPrice[i]);
                lockItem.name = "LevelAdditionLock" + i;
                // A lock covers one full page of icons, e.g. a 3 by 3 grid on page 3 covers
                // indexes 27 to 35, cut off at the number of icons.
                int startIndex = currentPage * maker.tileX * maker.tileY;
                int endIndex = startIndex + maker.tileX * maker.tileY;

                lockItem.levels.Clear();
                for (int clockIndex = startIndex; clockIndex < endIndex && clockIndex < levelButtons.Count; clockIndex++)
                {
                    lockItem.levels.Add(levelButtons[clockIndex]);
                }

                // A missing PlayerPrefs entry reads 0 and means locked; SetUnlockSuccess writes 1
                // under the same name.
                lockItem.SetState(PlayerPrefs.GetInt(lockItem.name, 0) == 0);

                additionLockList.Add(lockItem);
            }
        }
        #endregion
    }


    #region Level Addition Lock
    public void ShowAdditionLevelUnlockConfirm(LevelIconAdditionLock lockItem)
    {
        currentAdditionLockItem = lockItem;
        confirmDialogPriceText.text = currentAdditionLockItem.unlockMoney.ToString();
        additionUnlockConfirmRoot.SetActive(true);
    }

    public void HideAdditionLevelUnlockConfirm()
    {
        currentAdditionLockItem = null;
        additionUnlockConfirmRoot.SetActive(false);
    }

    /// <summary>
    /// Payment is only taken after the balance check, and the dialog is closed whether or not the
    /// purchase succeeds, which also clears the current item.
    /// </summary>
    public void OnAdditionLevelUnlock()
    {
        if (currentAdditionLockItem == null)
            return;

        if (Main.CheckEnoughtMoney(currentAdditionLockItem.unlockMoney))
        {
            //use money
            Main.PayMoeny(currentAdditionLockItem.unlockMoney, true);

            if (unlockAllExtraLevels)
            {
                for (int i = 0; i < additionLockList.Count; i++)
                {
                    additionLockList[i].SetUnlockSuccess();
                }
            }
            else
            {
                currentAdditionLockItem.SetUnlockSuccess();
            }


        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough coins!");
        }

        HideAdditionLevelUnlockConfirm();
    }

    #endregion

    /// <summary>
    /// Marks only the icon whose level equals the user's current level and clears the others.
    /// </summary>
    public void ToggleChecked()
    {
        int nowLevel = Main.Sington().GetUserData().nowlevel;
        for (int i = 0; i < levelButtons.Count; i++)
        {
            levelButtons[i].ToggleChecked(levelButtons[i].level == nowLevel);
        }
    }

    public override void OpenWindow()
    {
        // Removing listeners first stops a close callback left from an earlier CloseWindow from
        // closing the window after it has been reopened.
        WindowAnim.OnOver.RemoveAllListeners();

        base.OpenWindow();
        WindowAnim.SetShow();
        WindowAnim.Show();
    }
    public override void CloseWindow()
    {
        WindowAnim.OnOver.RemoveAllListeners();
        // The base close is delayed until the hide animation reports it has finished.
        WindowAnim.OnOver.AddListener(() => { base.CloseWindow(); });
        WindowAnim.Hide();
    }

    public void Back()
    {
        CloseWindow();
    }

    public void CreatePageHint()
    {
        // The existing hint image serves as page 0, and clones for the later pages are spaced
        // offectx apart along x, so with offectx 10 page 2 sits 20 units right of the first.
        pagelist.Add(pageHintImage);
        for (int i = 1; i < Page.maxPage; i++)
        {
            Image im = Instantiate(pageHintImage.gameObject).GetComponent<Image>();
            im.transform.parent = pageHintImage.transform.parent;
            Vector3 vec = pageHintImage.GetComponent<RectTransform>().anchoredPosition;
            im.GetComponent<RectTransform>().localScale = Vector3.one;
            vec.x += offectx * i;
            im.GetComponent<RectTransform>().anchoredPosition = vec;
            pagelist.Add(im);

        }

        pagelist[nowPageIndex].sprite = pageActivateSprite;
        pagelist[nowPageIndex].SetNativeSize();
    }

    public void CreatPageNum()
    {
        if (pagenum != null)
        {
            pagenum.Init();
        }
    }



    void Update()
    {
        // The change is read before the hint update overwrites nowPageIndex, so the page number
        // sees it too.
        bool pageChanged = nowPageIndex != Page.nowPage;
        // The hint update needs pagelist to hold an image for every page, as CreatePageHint builds
        // it.
        if (pageChanged && isUseHint)
        {
            pagelist[nowPageIndex].sprite = pageNoActivateSprite;
            pagelist[nowPageIndex].SetNativeSize();
            nowPageIndex = Page.nowPage;
            pagelist[nowPageIndex].sprite = pageActivateSprite;
            pagelist[nowPageIndex].SetNativeSize();
        }
        if (pagenum != null)
        {
            if (pageChanged)
            {
                pagenum.FreshPage();
                // Also stores the page here so the change is seen once when hints are off.
                nowPageIndex = Page.nowPage;
            }
        }
    }


}
