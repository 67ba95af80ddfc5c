using UnityEngine;

/// <summary>
/// The quit-confirmation prefab "ExitGame" (Main opens it on Escape and names it "ExitGame").
/// </summary>
public class ExitGame : MonoBehaviour
{
    public static bool Exsit()
    {
        return GameObject.Find("ExitGame") != null;
    }

    public void OnYes()
    {
        Application.Quit();
    }

    public void OnNo()
    {
        Destroy(gameObject);
    }
}
