/*
 * Half a second after start, compares the previous scene name with the configured names and checks
 * for a move from LevelSelect into a scene whose name contains ingame.
 */
using UnityEngine;

public class LoadAD : MonoBehaviour {
    public string[] loadAdSceneNames;
	// Use this for initialization
	void Start () {
        Invoke("LoadAd", 0.5f);
	}

    void LoadAd()
    {
        for (int i = 0; i < loadAdSceneNames.Length; i++)
        {
            if (ChangeScene.lastSceneName == loadAdSceneNames[i])
            {
             
            }
        }

        if (ChangeScene.lastSceneName == "LevelSelect" && Loading.loadName.Contains("ingame"))
        {
   
        }
    }
	

}
