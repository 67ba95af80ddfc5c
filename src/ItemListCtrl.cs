/*
 * Builds a list of ItemBuyButton cells by cloning a template and spacing the clones by a fixed
 * offset from the template's position. After the first build isFreash is set, and later calls only
 * reload data into the existing cells by position. Car records are converted to item records so
 * the same cells can show them. CheckSelect keeps exactly one cell highlighted, and NowItemIndex
 * holds the current car cell.
 */
using UnityEngine;
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class ItemListCtrl : MonoBehaviour
{

    public enum ItemType
    {
        paint, wheel, car
    }

    public RectTransform plane;
    public GameObject copyobj;
    Vector2 startpos;
    public Vector2 offectDistance;
    public bool isScroll;
    public bool isFreash;
    public ItemType itemType;

    public List<GameObject> list = new List<GameObject>();
    public int NowItemIndex = -1;
    public List<ItemBuyButton> itemlist = new List<ItemBuyButton>();

    void Start()
    {

        copyobj.SetActive(false);

    }

    public void DefaultOnCilic(int index)
    {
        // Clicks the cell with sound turned off.
        itemlist[index].OnClick(false);
    }

    public void DefaultOnCilic(GDEItemData item)
    {
        // Falls back to cell 0 when no cell has the item's key.
        int index = 0;
        for (int i = 0; i < itemlist.Count; i++)
        {
            if (itemlist[i].data.Key == item.Key)
            {
                index = i;
                break;
            }
        }

        DefaultOnCilic(index);
    }

    public void CreatList(List<GDEItemData> datas)
    {
        // Cells are built once. Later data is loaded into the existing cells by position, so it
        // must not hold more entries than the first build created.
        if (isFreash)
        {
            FreashData(datas);
            return;
        }
        list = new List<GameObject>();
        startpos = copyobj.GetComponent<RectTransform>().anchoredPosition;
        if (isScroll)
        {
            // Panel height is count times the vertical offset, with a fixed width of 140. For
            // example, 6 items at a y offset of -90 give a height of 540.
            plane.sizeDelta = new Vector2(140, datas.Count * Mathf.Abs(offectDistance.y));
            plane.GetComponent<UnityEngine.UI.Image>().enabled = false;
        }
        for (int i = 0; i < datas.Count; i++)
        {
            GameObject go = GameObject.Instantiate(copyobj);
            go.transform.SetParent(plane);
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            go.name = "ItemListInfo_[" + i + "]";
            // Cell i sits at the template position plus i times the offset. For example, start
            // (0,0) with offset (0,-90) puts cell 2 at (0,-180).
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2(startpos.x + i * offectDistance.x, startpos.y + i * offectDistance.y);
            ItemBuyButton item = go.GetComponent<ItemBuyButton>();
            item.nowIndex = i;
            list.Add(go);
            itemlist.Add(item);
            item.LoadData(datas[i]);
        }
        isFreash = true;
    }

    public void FreashData(List<GDEItemData> datas)
    {
        isFreash = true;
        for (int i = 0; i < datas.Count; i++)
        {
            itemlist[i].LoadData(datas[i]);
        }
    }

    public void CreateCarList(List<GDECarData> datas, int index = 0)
    {
        if (isFreash)
        {
            FreashCarData();
            return;
        }
        // Converts each car, builds the cells, then selects the given index silently.
        List<GDEItemData> itemDatas = new List<GDEItemData>();
        for (int i = 0; i < datas.Count; i++)
        {
            itemDatas.Add(CreateItemData(datas[i]));
        }
        CreatList(itemDatas);

        DefaultOnCilic(index);
    }

    public void FreashCarData()
    {

    }

    public GDEItemData CreateItemData(GDECarData data)
    {
        // The item shares the car's unlock record, so its price and unlock type come from the car.
        // The car key doubles as the icon name.
        GDEItemData itemData = new GDEItemData(data.Key);
        itemData.isunlcok = data.isunlcok;
        itemData.unLockItem = data.unLockItem;
        itemData.paintcolor = Color.white;
        itemData.icon = data.Key;
        return itemData;
    }


    public void CheckSelectItem()
    {

    }

    /// <summary>
    /// Enables the highlight on the clicked cell only and disables it on all others.
    /// </summary>
    public void CheckSelect(ItemBuyButton item)
    {
        for (int i = 0; i < itemlist.Count; i++)
        {
            if (item == itemlist[i])
            {
                itemlist[i].SelectImage.enabled = true;
            }
            else
            {
                itemlist[i].SelectImage.enabled = false;
            }
        }
    }
}
