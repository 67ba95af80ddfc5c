/*
 * Help screen: shows the Help tween when enabled. Its buttons go to Cover or LevelSelect with a 2
 * s change, or load Garage through the Loading scene.
 */
using UnityEngine;

public class HelpUI : MonoBehaviour {

    void OnEnable()
    {
        UITween.ShowTween("Help");  
    }
    public void OnBack()
    {
        ChangeScene.StartChange("Cover",2f);
    }
    public void OnLevel()
    {
        ChangeScene.StartChange("LevelSelect",2f);
    }
    public void OnGarage()
    {
        Loading.LoadScene("Garage", "Loading");
    }

}
