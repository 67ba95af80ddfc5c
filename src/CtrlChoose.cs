/*
 * Remembers the chosen control scheme as an index under PlayerPrefs key "CtrlType". On start a
 * missing value (-1) shows the first-time panel and picks scheme 0; otherwise it shows the
 * already-set panel. Each Choose method saves its index, then Freash marks only the matching yess
 * object active and posts "FreshCtrlType" to observers.
 */
using UnityEngine;

using NotificationCenter = ExtensityMethodLibrary.NotificationCenter;

public class CtrlChoose : MonoBehaviour
{

    public GameObject[] yess;

    public GameObject firstSetControlType;
    public GameObject hasSetControlType;


    public int nowChoose;
    // Use this for initialization
    void Start()
    {
        // -1 is the sentinel for no stored choice.
        nowChoose = GetButtonType(-1);
        if (nowChoose == -1)//没选择过
        {
            ToggleChooseControlType(true);
            Choose1();
        }
        else
        {
            ToggleChooseControlType(false);
            Freash();
        }
    }

    /// <summary>
    /// 是否为第一次开始游戏
    /// </summary>
    /// <param name="isFirstStartGame"></param>
    private void ToggleChooseControlType(bool isFirstStartGame) {
        Debug.Log("Toggle Choose Control : " + isFirstStartGame);
        if (null != firstSetControlType)
        {
            firstSetControlType.gameObject.SetActive(isFirstStartGame);
        }

        if (null != hasSetControlType)
        {
            hasSetControlType.gameObject.SetActive(!isFirstStartGame);
        }
    }

    /// <summary>
    /// 获取使用的操控类型, 如果没有设定, 默认为使用传入的默认参数
    /// </summary>
    /// <param name="defaultValue"></param>
    /// <returns></returns>
    public static int GetButtonType(int defaultValue) {
        // Static so that other code can read the saved scheme without an instance.
        return PlayerPrefs.GetInt("CtrlType", defaultValue);
    }

    private void Freash()
    {
        for (int i = 0; i < yess.Length; i++)
        {
            yess[i].SetActive(false);
        }
        // The stored index must be a valid position in yess, or this line throws.
        yess[nowChoose].SetActive(true);

        NotificationCenter.DefaultCenter.PostNotification(this, "FreshCtrlType");
    }

    public void Choose1()
    {
        nowChoose = 0;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
    public void Choose2()
    {
        nowChoose = 1;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
    public void Choose3()
    {
        nowChoose = 2;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
}
