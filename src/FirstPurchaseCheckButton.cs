/*
 * Shows its object only while FirstPurchaseSingleton allows the first-purchase offer, checking
 * half a second after Start and whenever CheckAllButtonState is called.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FirstPurchaseCheckButton : MonoBehaviour
{
	void Start ()
	{
		DG.Tweening.DOVirtual.DelayedCall(0.5f,delegate() {
			CheckButtonState();		
		});
	}

	public void CheckButtonState()
	{
		bool state = false;

		state = FirstPurchaseSingleton.instance.CheckButtonState ();

		gameObject.SetActive (state);
	}

	public static void CheckAllButtonState()
	{
		// FindObjectsOfType returns only active objects, so buttons that are already hidden are
		// skipped.
		FirstPurchaseCheckButton[] buttonForFirstPurchase = GameObject.FindObjectsOfType<FirstPurchaseCheckButton>();
		for (int i=0;i<buttonForFirstPurchase.Length;i++) {
			buttonForFirstPurchase[i].CheckButtonState();
		}
	}
}
