/*
 * Cycles a UI Text through strs every changetime seconds and fades each new string in from
 * transparent over half a second.
 */
using UnityEngine;
using DG.Tweening;

public class ChangeText : MonoBehaviour {

    public string[] strs;
    public int nowIndex = 0;
    public float changetime = 2;
	// Use this for initialization
	void Start () {
        // Change increments before showing, so a random pick of 2 out of 4 strings first shows
        // index 3.
        nowIndex = Random.Range(0, strs.Length);
        Change();
	}

    void Change()
    {
        nowIndex++;
        if (nowIndex >= strs.Length)
        {
            nowIndex = 0;
        }
        GetComponent<UnityEngine.UI.Text>().text = strs[nowIndex];
        Invoke("Change", changetime);
        // Only alpha is zeroed, so DOFade(1, 0.5f) can bring the current color back in.
        GetComponent<UnityEngine.UI.Text>().color = new Color(GetComponent<UnityEngine.UI.Text>().color.r, GetComponent<UnityEngine.UI.Text>().color.g, GetComponent<UnityEngine.UI.Text>().color.b, 0);
        GetComponent<UnityEngine.UI.Text>().DOFade(1, 0.5f);
    }
}
