/*
 * One cell of an ItemListCtrl list, for a wheel, paint or car item. LoadData stores the record and
 * draws the locked or unlocked look. OnClick first asks the parent list to highlight this cell. A
 * car cell that is not the current index only becomes current on that click, while other unlocked
 * items apply at once. Locked wheel or paint items offer a coin price through NewUnlockItem with
 * buy and watch callbacks; both routes end in WatchBuyOk, which unlocks the item, redraws it and
 * hides the offer.
 */
using UnityEngine;
using GameDataEditor;
using DG.Tweening;
using UnityEngine.UI;

public class ItemBuyButton : MonoBehaviour
{

    public enum ItemType 
    {
	    wheel,paint,car
    }
    public ItemListCtrl datalist;
    public int nowIndex = 0;
    public Image SelectImage;
    public Image paintColor;
    public Image button;
    public Image carlock;
    public Text needmoney;
    public GDEItemData data;
    public ItemType type;
    public NewUnlockItem buyUnlcokButton;

	void Start () 
    {
	
	}

    public void LoadData(GDEItemData ndata)
    {
        data = ndata;
        if (data.isunlcok)
        {
            SetUnLock();
           
        }
        else
        {
            SetLock();
        }
    }




    public void OnClick(bool isSound = true)
    {

        datalist.CheckSelect(this);
        if (data.isunlcok)
        {
            // A car needs two clicks: the first makes it the current index, and a click on the
            // already current car applies it. For a locked car, clicking the current cell does
            // nothing.
            if (type == ItemType.car && datalist.NowItemIndex != nowIndex)
            {
                datalist.NowItemIndex = nowIndex;

            }
            else
            {
                ChangeData(this, isSound);
            }

            buyUnlcokButton.HideButton();
        }
        else
        {
            if (type == ItemType.car && datalist.NowItemIndex != nowIndex)
            {
                datalist.NowItemIndex = nowIndex;
            }
            else if(type != ItemType.car)
            {
                buyUnlcokButton.SetMoneyButton(data.unLockItem.coin.ToString(), BuyYes, WatchBuyOk);
            }
        }
    }

    /// <summary>
    /// Shared end point of coin purchase and the watch callback. It flips the record's unlock flag
    /// and redraws the cell as owned.
    /// </summary>
    void WatchBuyOk()
    {
        data.isunlcok = true;
        SetUnLock();
        ChangeData(this, true);
        buyUnlcokButton.HideButton();

        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
    }

    void ChangeData(ItemBuyButton item, bool isSound)
    {
        if (type == ItemType.paint)
        {
            // Only paint items act here: data is replaced by the record stored under the same key
            // in the game data dictionary.
            GameDataEditor.DictionaryExtensions.TryGetCustom<string, object, GDEItemData>(Main.Sington().GetGameDate(), data.Key, out data);
        }
    }

    void BuyYes()
    {
        // Coins are checked before they are paid. On failure an info window appears and the item
        // stays locked.
        if (Main.CheckEnoughtMoney(data.unLockItem.coin))
        {
            Main.PayMoeny(data.unLockItem.coin, true);
            WatchBuyOk();
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough coins!", string.Empty, true, string.Empty, string.Empty);
        }
    }

    void GoShop()
    {
        GameWindowInterface.OpenWindow(GameWindow.Shop,false);
    }

    void SetLock()
    {

        // Paint cells keep their own colour at full alpha. Wheel and car cells switch to an icon
        // loaded from Icon/ by name.
        var col = data.paintcolor;

        if (type == ItemType.paint)
        {
            col.a = 1f;
            paintColor.color = col;
        }
        if (type == ItemType.wheel)
        {

            col = Color.white * 0.5f;
            col.a = 1f;
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
        }
        if (type == ItemType.car)
        {

            col = Color.white * 0.5f;
            col.a = 1f;
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
        }

        // The button is greyed to half white at full alpha, the lock is shown and the coin price
        // is written out.
        col = Color.white * 0.5f;
        col.a = 1f;
        button.color = col;
        carlock.gameObject.SetActive(true);
        needmoney.text = "" + data.unLockItem.coin;
    }

    void SetUnLock()
    {
        // Paint keeps its colour. Wheel and car cells then show their icon with a white tint.
        paintColor.color = data.paintcolor;
        if (type == ItemType.wheel)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.color = Color.white;
        }
        if (type == ItemType.car)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.color = Color.white;
        }
        button.color = Color.white;
        carlock.gameObject.SetActive(false);
    }

}
