/*
 * After four seconds, alternates the Tip1 and Tip2 tweens every four seconds, hiding one as the
 * other shows.
 */
using UnityEngine;

public class TipCtrl : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Invoke("ShowTip1", 4);
	}
	
    void ShowTip1()
    {
        UITween.HideTween("Tip2");
        UITween.ShowTween("Tip1");
        Invoke("ShowTip2", 4);
    }

    void ShowTip2()
    {
        UITween.HideTween("Tip1");
        UITween.ShowTween("Tip2");
        Invoke("ShowTip1", 4);
    }
}
