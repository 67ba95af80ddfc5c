using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;

/// <summary>
/// Garage chooser of the map and its levels: Show opens the level window, which lists the levels
/// of UserData.nowscene; OnSelectScene picks another unlocked map and rebuilds that window.
/// sceneLocks[i] is the lock shown over the button of the i-th Scene record.
/// </summary>
public class LevelAndScenePanelControl : MonoBehaviour
{
    public static LevelAndScenePanelControl instance;
    public GameObject[] sceneLocks;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "SceneSelectFreashPage");
    }

    public void Show()
    {
        SceneSelectFreashPage();
        GameWindowInterface.OpenWindow(GameWindow.LevelSelect);
    }

    public void SceneSelectFreashPage()
    {
        List<GDESceneData> scenes = Main.Sington().GetDataList<GDESceneData>();
        for (int i = 0; i < sceneLocks.Length; i++)
        {
            sceneLocks[i].SetActive(!scenes[i].isunlcok);
        }
    }

    /// <summary>
    /// A locked map cannot be picked. An open level window builds its list once, so it is replaced.
    /// </summary>
    public void OnSelectScene(int index)
    {
        GDESceneData scene = Main.Sington().GetDataList<GDESceneData>()[index];
        if (!scene.isunlcok)
        {
            return;
        }
        Main.Sington().GetUserData().nowscene = scene.Key;
        string name = GameWindow.LevelSelect.ToString();
        GameWindowInterface window;
        if (GameWindowInterface.Instance.TryGetValue(name, out window) && window != null)
        {
            if (window.isActivate)
            {
                GameWindowInterface.ChangeLastWindow(window.lastWindow);
            }
            GameWindowInterface.RemoveList(window);
            GameWindowInterface.Instance.Remove(name);
            Destroy(window.gameObject);
        }
        Show();
    }
}
