/*
 * A parking progress widget. SetBar fills processImage and shows the root again if it was hidden.
 * Hide and Show scale root to zero or one. SetType activates the one image in parkTypeImages whose
 * GameObject name matches the enum value's name. Start applies the targetParkType set on the
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkInfo : MonoBehaviour {
    /// <summary>
    /// Values are matched by their ToString names against image object names, so a value and its
    /// image must be named alike.
    /// </summary>
    public enum ParkType
    {
        ParkingInfo,
        CollectionTrash,
        ClearTrash,
        ConnectInfo,
        DisconnectInfo,
        EatInfo,
        PackageInfo,
        GasInfo,
        RestInfo,
        PoliceInfo,
        HospitalInfo
    }
    public ParkType targetParkType;
    public RectTransform root;
    public Image processImage;

    public Image[] parkTypeImages;

    public bool inShowState = true;

	// Use this for initialization
	void Start () {
        SetType();
	}

    public void SetBar(float t)
    {
        // fillAmount takes a 0 to 1 fraction, so 0.5 shows half the bar.
        processImage.fillAmount = t;
        if (!inShowState)
        {
            Show();
        }
    }

    public void Hide()
    {
        inShowState = false;
        root.localScale = Vector3.zero;
    }

    public void Show()
    {
        inShowState = true;
        root.localScale = Vector3.one;
    }

    [ContextMenu("SetType")]
    public void SetType()
    {
        SetType(targetParkType);
    }

    public void SetType(ParkType parkType)
    {
        targetParkType = parkType;
        int parkTypeIndex = GetTypeIndex(parkType);
        // With no image named after the type, it falls back to ParkingInfo and logs an error; if
        // that image is missing too, the index stays -1 and every image ends hidden.
        if (parkTypeIndex == -1)
        {
            targetParkType = ParkType.ParkingInfo;
            Debug.LogError("Didn't find target Parktype info " + parkType + " -- Set to Default type :" + targetParkType);
            parkTypeIndex = GetTypeIndex(targetParkType);
        }
        // All images are hidden first so at most one stays active.
        for (int i = 0; i < parkTypeImages.Length; i++)
        {
            parkTypeImages[i].gameObject.SetActive(false);
        }
        if (parkTypeIndex >= 0 && parkTypeIndex < parkTypeImages.Length && parkTypeImages[parkTypeIndex] != null)
        {
            parkTypeImages[parkTypeIndex].gameObject.SetActive(true);
        }
    }

    public int GetTypeIndex(ParkType targetType)
    {
        // Returns the first matching index, skipping null slots, or -1 when nothing matches.
        int targetIndex = -1;
        for (int i = 0; i < parkTypeImages.Length; i++)
        {
            if (parkTypeImages[i] != null && parkTypeImages[i].name.Equals(targetType.ToString()))
            {
                targetIndex = i;
                break;
            }
        }
        return targetIndex;
    }
}
