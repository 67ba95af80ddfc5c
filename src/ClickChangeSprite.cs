/*
 * Swaps this object's Image between an active and an inactive sprite and resizes it to the sprite;
 * only ChangeState also records the state in isActivate.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ClickChangeSprite : MonoBehaviour {
	private Button button;
	private Image _iamge;
	public bool isActivate = false;
	public Sprite ActivateSprite;
	public Sprite NoActivateSprite;
	public string ButtonName;

	public void ChangeState(bool bol){
		isActivate = bol;
		if (isActivate) {
			_iamge.sprite = ActivateSprite;
		}
		else {
			_iamge.sprite = NoActivateSprite;
		}

		_iamge.SetNativeSize ();

	}

	public void ActivateState(){
		_iamge.sprite = ActivateSprite;
		_iamge.SetNativeSize ();
	}
    public void NoActivateState() {
        _iamge.sprite = NoActivateSprite;
        _iamge.SetNativeSize();
    }
    void Awake () {
		button = GetComponent<Button>();
		// Fetched in Awake, so sprite calls made before Awake, or with no Image on this object,
		// fail.
		_iamge = GetComponent<Image> ();
	}
	
}
