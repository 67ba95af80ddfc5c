/*
 * Opens the shop panel on pointer up only while the SDK's interstitial flag is on, and greys the
 * button at Start when that flag is off.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using eeGames.Widget;

public class RemoveAdButton : MonoBehaviour, IPointerUpHandler {

    // Use this for initialization
    void Start()
    {
        if (!ZallalinSDK.Instance().isAdmobInterstitialOpen)
        {
            // Half grey with full alpha, so the button stays visible while looking disabled.
            GetComponent<UnityEngine.UI.Image>().color = new Color(0.5f, 0.5f, 0.5f, 1); 
        }
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        if (ZallalinSDK.Instance().isAdmobInterstitialOpen)
        {
            WidgetManager.Instance.Push(WidgetName.ShopPanle, true, false, false, false);
        }
    }
}
