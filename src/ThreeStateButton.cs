using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Garage tab button: the Button gives the normal and pressed looks, the chosen object the third.
/// </summary>
public class ThreeStateButton : MonoBehaviour
{
    public Button _button;
    public GameObject choosed;

    public void SetChoosed(bool isChoosed)
    {
        choosed.SetActive(isChoosed);
    }
}
