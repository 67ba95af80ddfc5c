/*
 * Shows a text tip: it sets the text, plays the local UITween if one is assigned, and also
 * triggers the tween named tweenName when that name is set. Start hides the local tween.
 * IsTweening asks the local tween when present, and otherwise looks up the named tween.
 */
using UnityEngine;
using UnityEngine.UI;


public class MenuTipInfo : MonoBehaviour {
    public Text infoTextMesh;

    public UITween infoTween;
    public string tweenName;

    void Start()
    {
        if (infoTween!=null) {
            infoTween.SetHide();
        }
    }

    public void ShowTip(string text) {
        infoTextMesh.text = text;
        if (infoTween!=null) {
            infoTween.Show();
        }

        if (string.IsNullOrEmpty(tweenName) == false) {
            UITween.ShowTween(tweenName);
        }
    }

    public bool IsTweening() {
        if (infoTween != null) {
            return infoTween.isTweening;
        } else {
            return UITween.GetIsTweening(tweenName);
        }
    }
}
