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

    void Awake()
    {
        MiniMap map = FindObjectOfType<MiniMap>();
        if (map != null)
        {
            map.AddPoint(this);
        }
    }

    void OnDestroy()
    {
        MiniMap map = FindObjectOfType<MiniMap>();
        if (map != null)
        {
            map.points.Remove(this);
        }
        if (inMiniMapUI != null)
        {
            Destroy(inMiniMapUI.gameObject);
        }
    }
}
