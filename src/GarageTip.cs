using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A one-time pointer: the first click selects the button, opens the first-purchase panel and
/// removes this object.
/// </summary>
public class GarageTip : MonoBehaviour {
	public ThreeStateButton targetButton;
	// Use this for initialization
	void Start () {
		targetButton._button.onClick.AddListener(OnClick);
	}
	
	public void OnClick () {
		targetButton.SetChoosed(true);
		GameObject.FindObjectOfType<TopBarW>().OnFirstPuechaseClick();
		Destroy(this.gameObject);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
