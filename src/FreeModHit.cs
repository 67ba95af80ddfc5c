using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floating hint text of the scene: ShowHit shows the message for duration seconds of real time.
/// </summary>
public class FreeModHit : MonoBehaviour
{
    public Text hitText;
    private float hideTime;
    private static FreeModHit single;

    void Awake()
    {
        single = this;
    }

    void Update()
    {
        hitText.enabled = Time.unscaledTime < hideTime;
    }

    public static void ShowHit(string msg, float duration = 2f)
    {
        single.hitText.text = msg;
        single.hitText.enabled = true;
        single.hideTime = Time.unscaledTime + duration;
    }
}
