using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The minimap: a dot for each registered point, placed at its world x/z times mapScale (when added
/// and every frame) and shown while the point is active, over the day or the night map.
/// </summary>
public class MiniMap : MonoBehaviour
{
    public List<MiniMapPoint> points = new List<MiniMapPoint>();
    public GameObject dayMap;
    public GameObject nightMap;
    public float mapScale = 1;

    public void ToggleDayTimeMap(bool isDay)
    {
        dayMap.SetActive(isDay);
        nightMap.SetActive(!isDay);
    }

    public void AddPoint(MiniMapPoint point)
    {
        Image dot = new GameObject(point.name).AddComponent<Image>();
        dot.transform.parent = transform;
        point.inMiniMapUI = dot;
        points.Add(point);
        Update();
    }

    void Update()
    {
        for (int i = 0; i < points.Count; i++)
        {
            MiniMapPoint point = points[i];
            Vector3 position = point.transform.position;
            point.inMiniMapUI.color = point.uiColor;
            point.inMiniMapUI.gameObject.SetActive(point.gameObject.activeSelf);
            point.inMiniMapUI.rectTransform.localPosition = new Vector3(position.x, position.z, 0) * mapScale;
        }
    }
}
