using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message box, opened from the Resources prefab "InfoWindowsCtrl". Its OK and cancel buttons call
/// OnOk and OnCancel, which close it and send method1 or method2 (when set) to the caller.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    public Text infoText;
    private GameObject caller;
    private string okMethod;
    private string cancelMethod;

    public static void AddInfo(GameObject caller, string msg, string s2 = "", bool b = true, string method1 = "", string method2 = "")
    {
        InfoWindowsCtrl window = ((GameObject)Instantiate(Resources.Load("InfoWindowsCtrl"))).GetComponent<InfoWindowsCtrl>();
        window.infoText.text = msg;
        window.caller = caller;
        window.okMethod = method1;
        window.cancelMethod = method2;
    }

    /// <summary>
    /// The box shown when no ad is available; the same box as AddInfo.
    /// </summary>
    public static void AddNoAdInfo(GameObject caller, string msg, string s2, bool b, string method1, string method2)
    {
        AddInfo(caller, msg, s2, b, method1, method2);
    }

    public void OnOk()
    {
        Answer(okMethod);
    }

    public void OnCancel()
    {
        Answer(cancelMethod);
    }

    void Answer(string method)
    {
        Destroy(gameObject);
        if (!string.IsNullOrEmpty(method))
        {
            caller.SendMessage(method);
        }
    }
}
