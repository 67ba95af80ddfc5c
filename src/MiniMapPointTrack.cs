/*
 * Places a RectTransform on a minimap point's UI element. Start finds a MiniMap in the scene and
 * tracks once, and alwayTrack repeats the tracking every frame. The point is looked up only while
 * none is stored, and is kept after that.
 */
using UnityEngine;

public class MiniMapPointTrack : MonoBehaviour
{
    public string keyWord;

    public MiniMapPoint.MiniPointType targetMapType;
    public bool alwayTrack;

    public MiniMap sceneMiniMap;
    public MiniMapPoint targetMiniMapPoint;

    public RectTransform currentTransform;

    public Vector3 targetPosition;

    void Start()
    {
        sceneMiniMap = FindObjectOfType<MiniMap>();
        TrackMapPoint();
    }


    void Update()
    {
        if (alwayTrack) {
            TrackMapPoint();
        }
    }


    public void TrackMapPoint() {
        if (sceneMiniMap==null) {
            return;
        }
        if (targetMiniMapPoint==null) {
            // There is no break, so the last matching point in the list wins. An empty keyWord
            // matches any point of the chosen type.
            for (int i = 0; i < sceneMiniMap.points.Count; i++)
            {
                if (sceneMiniMap.points[i].type == targetMapType) {
                    if (string.IsNullOrEmpty(keyWord) || sceneMiniMap.points[i].gameObject.name.Contains(keyWord)) {
                        targetMiniMapPoint = sceneMiniMap.points[i];
                    }
                }
            }  
        }

        if (targetMiniMapPoint!=null) {
            targetPosition = targetMiniMapPoint.inMiniMapUI.rectTransform.position;
            // The object keeps its own z, so only x and y follow the point.
            targetPosition.z = currentTransform.position.z;
            currentTransform.position = targetPosition;
        }
    }
}
