using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays the level icons out under this transform in tileX by tileY pages, page after page along X.
/// </summary>
public class LevelListMaker : MonoBehaviour
{
    public GameObject iconPrefab;
    public int tileX = 4;
    public int tileY = 3;
    public Vector2 cellSize = new Vector2(150, 150);
    public float pageDistance = 1000;

    public int GetPageCountPer()
    {
        return tileX * tileY;
    }

    /// <summary>
    /// Zero-based page of a one-based level number, e.g. level 13 of 12 per page is on page 1.
    /// </summary>
    public int GetLevelPage(int level)
    {
        return (level - 1) / GetPageCountPer();
    }

    public List<GameObject> MakeList(int count)
    {
        List<GameObject> objs = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            int page = i / GetPageCountPer();
            int cell = i % GetPageCountPer();
            GameObject obj = Instantiate(iconPrefab);
            obj.transform.SetParent(transform, false);
            obj.transform.localPosition = new Vector3(page * pageDistance + cell % tileX * cellSize.x, -(cell / tileX) * cellSize.y, 0);
            objs.Add(obj);
        }
        return objs;
    }
}
