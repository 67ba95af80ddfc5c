/*
 * Keeps one window instance per GameWindow type in a name-keyed registry, filled either by scene
 * windows registering in Awake or by loading a prefab from Resources on first request. Static
 * OpenWindow closes the current window, gets or creates the requested one, records the previous
 * current window in it, wires its callbacks and shows it; static CloseWindow hides a window and
 * makes its recorded predecessor current again. Showing and hiding either toggle the GameObject or
 * scale it between one and zero, as isHide selects.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class GameWindowInterface : MonoBehaviour {
    public GameWindow windowType;
    public GameWindow lastWindow;
    public bool isInitLive = false;
    public bool isActivate;
    public Action CloseEvent;
    public Action OpenEvent;
    public bool isHide = false;
    /// <summary>
    /// Window treated as current; CloseLastWindow closes it, and each close rewinds it to the
    /// closed window's lastWindow.
    /// </summary>
    private static GameWindow LastWindow = GameWindow.None;
    public static bool isInit = false;
    public static Dictionary<string, GameWindowInterface> Instance = new Dictionary<string, GameWindowInterface>();
    public static Dictionary<GameWindow, GameWindowInfo> WindowInfo = new Dictionary<GameWindow, GameWindowInfo>();
    private static List<GameWindowInterface> allWindow = new List<GameWindowInterface>();

    public static List<GameWindowInterface> openList = new List<GameWindowInterface>();
    /// <summary>
    /// 初始化窗口数据
    /// </summary>
    public static void InitializeWindowData() {
        WindowInfo.Add(GameWindow.Shop, new GameWindowInfo(GameWindow.Shop.ToString(), "ShopWindow", false));
        WindowInfo.Add(GameWindow.DailyBonus, new GameWindowInfo(GameWindow.DailyBonus.ToString(), "DailyBonusWindow", false));
        WindowInfo.Add(GameWindow.LevelSelect, new GameWindowInfo(GameWindow.LevelSelect.ToString(), "LevelWindow", false));
        WindowInfo.Add(GameWindow.Setting, new GameWindowInfo(GameWindow.Setting.ToString(), "SettingWindow", false));
        WindowInfo.Add(GameWindow.Help, new GameWindowInfo(GameWindow.Help.ToString(), "HelpWindow", false));
        isInit = true;
    }

    public static GameWindow nowWindow {
        get {
            return LastWindow;
        }
    }

    public static void ChangeLastWindow(GameWindow window) {
        LastWindow = window;
    }

    public static GameWindowInterface GetSingle(GameWindowInfo info) {
        if (!isInit) {
            InitializeWindowData();
        }

        // The != null test uses Unity's object comparison, so an entry whose window was destroyed,
        // for example on a scene load when isDontDestory is false, falls through to CreateWindow.
        if (Instance.ContainsKey(info.Name) && Instance[info.Name] != null) {
            return Instance[info.Name];
        }
        else {
            return CreateWindow(info);
        }
    }
    /// <summary>
    /// 给Awake用来初始化用的 用来记录当前已经加载好的窗口
    /// </summary>
    public static void RegiseWindow(GameWindow info, GameWindowInterface wind) {
        // Only a stale entry is cleared; if a live window of the same type is already registered,
        // Dictionary.Add below throws ArgumentException.
        if (Instance.ContainsKey(info.ToString()) && Instance[info.ToString()] == null) {
            allWindow.Remove(Instance[info.ToString()]);
            Instance.Remove(info.ToString());
        }
        Instance.Add(info.ToString(), wind);
        allWindow.Add(wind);
        Debug.Log("注册:" + info);

    }

    public static GameWindowInterface GetWindow(GameWindow wind) {
        if (!isInit) {
            InitializeWindowData();
        }
        return GetSingle(WindowInfo[wind]);
    }

    private static GameWindowInterface CreateWindow(GameWindowInfo info) {

        if (Instance.ContainsKey(info.Name)) {
            Instance.Remove(info.Name);
        }

        GameObject newWindowOB;
        // The prefab must sit under Resources/Window/ with the name in LoadPath and carry a
        // GameWindowInterface component.
        newWindowOB = GameObject.Instantiate(Resources.Load<GameObject>("Window/" + info.LoadPath));
        if (info.isDontDestory) {
            GameObject.DontDestroyOnLoad(newWindowOB);
        }

        GameWindowInterface window = newWindowOB.GetComponent<GameWindowInterface>();
        window.CloseWindow();

        Instance.Add(info.Name, window);
        allWindow.Add(window);
        return window;
    }
    /// <summary>
    /// 记录打开的窗口
    /// </summary>
    /// <param name="wind"></param>
    public static void AddList(GameWindowInterface wind) {
        // Re-adding moves the window to the end, so openList stays ordered by most recent open.
        if (!openList.Contains(wind)) {
            openList.Add(wind);
        }
        else {
            openList.Remove(wind);
            openList.Add(wind);
        }
    }
    /// <summary>
    /// 移除的窗口
    /// </summary>
    /// <param name="wind"></param>
    public static void RemoveList(GameWindowInterface wind) {
        openList.Remove(wind);
    }
    public static bool CloseLastWindow() {
        Debug.Log("关闭最后窗口" + LastWindow);
        if (LastWindow != GameWindow.None) {
            GameWindowInterface wind = CloseWindow(LastWindow, null);
            return true;
        }

        return false;
    }

    public static GameWindowInterface OpenWindow(GameWindow wind,bool bol = false,Action closeEvent =null, Action openEvent =null) {
        if (!isInit) {
            InitializeWindowData();
        }
        if (LastWindow != wind) {
            // Switching windows first closes the current one, which sets LastWindow to that
            // window's predecessor before it is recorded below. Example: Shop open with
            // predecessor None, then OpenWindow(Setting) closes Shop, LastWindow becomes None and
            // Setting.lastWindow gets None.
            CloseLastWindow();
        }
        GameWindowInterface ret = GetSingle(WindowInfo[wind]);

        // Recorded so that CloseWindow can restore it as LastWindow; a window asked for again keeps
        // the one recorded when it opened.
        if (LastWindow != wind) {
            ret.lastWindow = LastWindow;
        }
        ret.OpenEvent = openEvent;
        ret.CloseEvent = closeEvent;
        ChangeLastWindow(wind);
        AddList(ret);
        // Asking for a window that is already showing does not reopen it or fire OpenEvent; with
        // bol true it closes it instead, so the call acts as a toggle.
        if (ret.isActivate) {
            if (bol) {
                CloseWindow(wind,null);
            }
            return ret;
        }
        ret.OpenWindow();
        return ret;
    }
    /// <summary>
    /// Hides every registered active window other than mainWindow through the instance CloseWindow,
    /// leaving LastWindow and openList untouched.
    /// </summary>
    private static void CheckCloseWindow(GameWindowInterface mainWindow) {

        for (int i = 0; i < allWindow.Count; i++) {
            if (allWindow[i] != mainWindow && allWindow[i].isActivate) {
                allWindow[i].CloseWindow();
            }
        }

    }
    /// <summary>
    /// 关闭窗口
    /// </summary>
    public static GameWindowInterface CloseWindow(GameWindow wind, Action openEvent =null) {
        if (!isInit) {
            InitializeWindowData();
        }
        // Creates the window if it was never loaded, so closing an unopened window still
        // instantiates it.
        GameWindowInterface ret = GetSingle(WindowInfo[wind]);
        ChangeLastWindow(ret.lastWindow);
        ret.lastWindow = GameWindow.None;
        // OpenEvent is replaced with the argument, usually null; CloseEvent stays set and fires in
        // the instance CloseWindow below.
        ret.OpenEvent = openEvent;
        RemoveList(ret);
        ret.CloseWindow();
        return ret;
    }
    protected void Awake() {
        // Windows placed in a scene set isInitLive to register themselves instead of being loaded
        // from Resources.
        if (isInitLive) {
            RegiseWindow(windowType, this);
        }
    }

    public virtual void OpenWindow() {
        isActivate = true;
        if (isHide) {
            gameObject.SetActive(true);
        }
        else {
            transform.localScale = Vector3.one;
        }
        if (OpenEvent != null) {
            OpenEvent();
        }
    }
    public virtual void CloseWindow() {
        if (CloseEvent != null) {
            CloseEvent();
        }
        isActivate = false;
        if (isHide) {
            gameObject.SetActive(false);
        }
        else {
            transform.localScale = Vector3.zero;
        }
    }
}

[System.Serializable]
public class GameWindowInfo {
    /// <summary>
    /// 窗口的名称
    /// </summary>
    public string Name;
    /// <summary>
    /// 窗口加载路径 也就是预制物的名称
    /// </summary>
    public string LoadPath;
    /// <summary>
    /// 是否常驻
    /// </summary>
    public bool isDontDestory = true;
    public GameWindowInfo(string name, string loadpath,bool bol = true) {
        isDontDestory = bol;
        Name = name;
        LoadPath = loadpath;
    }
}
