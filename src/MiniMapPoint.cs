using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A world marker drawn on the minimap as a dot of uiColor (inMiniMapUI).
/// </summary>
public class MiniMapPoint : MonoBehaviour
{
    public enum MiniPointType
    {
        Normal,
        Player,
        Trashcan,
        Target
    }

    public MiniPointType type;
    public Color uiColor = Color.white;
    public Image inMiniMapUI;
    MiniMap map;

    void Awake()
    {
        map = FindObjectOfType<MiniMap>();
        map.AddPoint(this);
    }

    void OnDestroy()
    {
        map.points.Remove(this);
        Destroy(inMiniMapUI.gameObject);
    }
}
