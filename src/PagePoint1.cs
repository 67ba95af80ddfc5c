/*
 * Shows one page marker per page of the selector. Start drops any inspector-assigned points and
 * builds new ones after 0.1 seconds, so the selector's page count is read late. Each frame sets
 * every point to the unchosen sprite and then the current page's point to the chosen one, and it
 * can also re-lay the points out if freashPositionInRuntime is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PagePoint1 : MonoBehaviour {


    public List<Image> points = new List<Image>();

    public Sprite choosePoint;

    public Sprite noChoosePoint;

    public float xDistance = 10;

    public float yDistance;

    public Vector2 positionOffset;

    public SelectType1 selector;

    public bool freashPositionInRuntime;

    void Start()
    {
        // Points set in the inspector are only dropped from the list here, not destroyed.
        points.Clear();

        Invoke("Creat", 0.1f);

    }

    /// <summary>
    /// 创建分页点;
    /// </summary>
    public void Creat()
    {


        // Destroying the earlier points lets Creat be called again when the page count changes.
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] != null)
            {
                Destroy(points[i].gameObject);
            }
        }
        points.Clear();

        for (int i = 0; i < selector.maxPage; i++)
        {
            GameObject obj = new GameObject();
            Image im = obj.AddComponent<Image>();
            // Starts at zero size; SetNativeSize in FreashPoint later sizes each point to its
            // sprite.
            im.rectTransform.sizeDelta = Vector3.zero;
            obj.name = "point" + i.ToString();
            obj.transform.SetParent(transform);
            obj.transform.localScale = Vector3.one;
            points.Add(obj.GetComponent<Image>());
        }

        FreashPosition();
    }

    private void FreashPosition()
    {
        for (int i = 0; i < points.Count; i++)
        {
            // Point i is placed at i times the spacing plus the offset, so with xDistance 10 and
            // no y spacing point 2 sits at (20, 0) plus positionOffset.
            points[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * xDistance, i * yDistance) + positionOffset;
        }
    }

    /// <summary>
    /// 分页点的状态
    /// </summary>
    private void FreashPoint()
    {
        // Before the delayed Creat has run there are no points, so nothing is updated.
        if (points.Count == 0)
            return;

        for (int i = 0; i < points.Count; i++)
        {
            points[i].sprite = noChoosePoint;
            points[i].SetNativeSize();
        }

        points[selector.nowPage].sprite = choosePoint;
        points[selector.nowPage].SetNativeSize();
    }

    void Update()
    {
        if (freashPositionInRuntime)
            FreashPosition();
        FreashPoint();
    }
}
