using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message box, opened from the Resources prefab "InfoWindowsCtrl". Its OK and cancel buttons call
/// OnOk and OnCancel, which close it; OnOk also sends okMethod (when set) to the caller.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    public Text infoText;
    private GameObject caller;
    private string okMethod;

    public static void AddInfo(GameObject caller, string msg, string s2 = "", bool b = true, string okMethod = "", string method2 = "")
    {
        InfoWindowsCtrl window = ((GameObject)Instantiate(Resources.Load("InfoWindowsCtrl"))).GetComponent<InfoWindowsCtrl>();
        window.infoText.text = msg;
        window.caller = caller;
        window.okMethod = okMethod;
    }

    /// <summary>
    /// The box shown when no ad is available; the same box as AddInfo.
    /// </summary>
    public static void AddNoAdInfo(GameObject caller, string msg, string s2, bool b, string okMethod, string method2)
    {
        AddInfo(caller, msg, s2, b, okMethod, method2);
    }

    public void OnOk()
    {
        Destroy(gameObject);
        if (!string.IsNullOrEmpty(okMethod))
        {
            caller.SendMessage(okMethod);
        }
    }

    public void OnCancel()
    {
        Destroy(gameObject);
    }
}
