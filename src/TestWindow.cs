/*
 * Scene buttons that open or toggle game windows through GameWindowInterface and show or hide
 * related objects from the windows' open and close callbacks; Awake exposes the last-awoken
 * instance through the static test.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
public class TestWindow : MonoBehaviour {

    public ClickChangeSprite settingobj;
    public GameObject Mask;
    public GameObject[] SettingHideOBJ;
    public GameObject[] LevelsHideOBJ;
    public GameObject[] ShopHideOBJ;
    private bool isOpen = false;

    /// <summary>
    /// The flag goes straight to SetActive, so true shows the objects and false hides them,
    /// whatever the names say.
    /// </summary>
    private void HideSettingOBJ(bool bol) {
        for (int i = 0; i < SettingHideOBJ.Length; i++) {
            SettingHideOBJ[i].SetActive(bol);
        }
    }
    public void HideLevelOBJ(bool bol) {
        for (int i = 0; i < LevelsHideOBJ.Length; i++) {
            LevelsHideOBJ[i].SetActive(bol);
        }
    }
    private void HideShopOBJ(bool bol) {
        for (int i = 0; i < ShopHideOBJ.Length; i++) {
            ShopHideOBJ[i].SetActive(bol);
        }
    }

    public static TestWindow test;
    void Awake () {
		test = this;
	}

    public void OpenShop(GameObject but)
    {
        but.SetActive(false);
        // The cast requires the Shop prefab's window component to be a Shop.
        Shop shopw = (Shop)GameWindowInterface.OpenWindow(GameWindow.Shop);
    }
    public void OpenHelp()
    {
        // This toggles the Setting window: the open callback hides unlockbg and the setting
        // objects, and the close callback resets the button sprite, calls SetTweenTarget on
        // unlockbg and shows the setting objects.
        if (!GameWindowInterface.GetWindow(GameWindow.Setting).isActivate)
        {
            settingobj.ActivateState();
            UITween.SetTweenHide("unlockbg");
            GameWindowInterface.OpenWindow(GameWindow.Setting, false,()=> {
                settingobj.NoActivateState();
                UITween.SetTweenTarget("unlockbg");
                HideSettingOBJ(true);
            }, () => {
                UITween.SetTweenHide("unlockbg");
                HideSettingOBJ(false);
                Debug.Log("关闭设置按钮");
            });
        }
        else
        {
            GameWindowInterface.CloseWindow(GameWindow.Setting);
        }
    }
    public void OpenLevelWindow()
    {
         LevelSelect options = (LevelSelect)GameWindowInterface.OpenWindow(GameWindow.LevelSelect,false,()=> {
            HideLevelOBJ(true);
        }, () => {
            HideLevelOBJ(false);
        });
    }
    public void OpenDaily() {
        // bol true makes a second call close the open Daily Bonus window; the mask shows while it
        // is open.
        GameWindowInterface.OpenWindow(GameWindow.DailyBonus, true,()=> {
            Mask.SetActive(false);
        },()=> {
            Mask.SetActive(true);
        });
    }
    public void OpenGarage()
    {
        GameWindowInterface.CloseWindow(GameWindow.Shop);
        GameWindowInterface.CloseWindow(GameWindow.Help);
    }
}
