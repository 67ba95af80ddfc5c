/*
 * Shows a one-based page counter for pageselect and hides the arrow buttons on the first and last
 * pages, so clicks keep nowPage inside 0 to maxPage-1.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageNumber : MonoBehaviour {

    private int nowPageNum;
    private int maxPageNum;
    public Text nowPageText;
    public Text maxPageText;
    public Button leftButton;
    public Button rightButton;
    public SelectType1 pageselect;
    public void Init()
    {
        // Adds listeners on every call, so Init should run once; maxPage is read only here.
        leftButton.onClick.AddListener(LeftButtonClicked);
        rightButton.onClick.AddListener(RightButtonClicked);
        maxPageNum = pageselect.maxPage;
        maxPageText.text = maxPageNum.ToString();
        FreshPage();
    }
    public void FreshPage()
    {
        nowPageNum = pageselect.nowPage;
        nowPageText.text = (nowPageNum + 1).ToString();
        if (nowPageNum <= 0)
        {
            leftButton.gameObject.SetActive(false);
        }
        else
        {
            leftButton.gameObject.SetActive(true);
        }
        // Example: with maxPage 3 and nowPage 2 the text shows 3 and the right arrow hides.
        if (nowPageNum == maxPageNum - 1)
        {
            rightButton.gameObject.SetActive(false);
        }
        else
        {
            rightButton.gameObject.SetActive(true);
        }
    }

    void LeftButtonClicked()
    {
        pageselect.nowPage--;
        FreshPage();
    }
    void RightButtonClicked()
    {
        pageselect.nowPage++;
        FreshPage();
    }
}
