/*
 * Keeps one persistent object that decides whether first-purchase buttons show and grants the
 * one-time first-purchase reward. After each completed Unibiller purchase it waits one second,
 * then checks the reward and re-checks every FirstPurchaseCheckButton.
 */
using UnityEngine;
using WelbeVel.Rateme;
using eeGames.Widget;
using DG.Tweening;

public class FirstPurchaseSingleton : MonoBehaviour
{
	private static FirstPurchaseSingleton _instance = null;
	public static FirstPurchaseSingleton instance{
		get{ return _instance; }
	}
	public UnityEngine.Events.UnityEvent firstShowAction = new UnityEngine.Events.UnityEvent ();

	void Start ()
	{
		// The first instance survives scene loads, and any later copy hands it this scene's reward
		// wiring and destroys itself at Start.
		if (_instance) {
			_instance.firstShowAction = firstShowAction;
			DestroyImmediate (gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad (this.gameObject);

		// Only the surviving instance subscribes, so each purchase is handled once.
		Unibiller.onPurchaseCompleteEvent += onPurchased;
	}

	void onPurchased (PurchaseEvent e)
	{
		DG.Tweening.DOVirtual.DelayedCall(1,delegate() {
			CheckCheckFirstShowAction ();
			FirstPurchaseCheckButton.CheckAllButtonState();
		});
	}

	public int requireLevelCount = 3;

	#region interface

	[ContextMenu("CheckButtonState")]
	public bool CheckButtonState ()
	{		

		// The result is true only when at least requireLevelCount levels are played and no
		// purchase was made. With 3: two levels give false, three levels with no purchase give
		// true, and three levels with one purchase give false.
		bool state = false;
		if (RatemeLevelHandler.PlayedLevelCount () < requireLevelCount) {
			state = false;
		} else {
			state = true;
		}

		if (state && ZallalinSDK.Instance ().TotalPurchaseCount () != 0) {
			state = false;
		}
		Debug.Log (this.GetType ().ToString () + " --> Check State : " + state);

		return state;
	}


	#endregion

	public void CheckCheckFirstShowAction ()
	{
		// The FirstPurchaseReward preference makes the reward run once: it is set to 1 right after
		// the first check that sees a purchase.
		if (PlayerPrefs.GetInt ("FirstPurchaseReward", 0) == 0) {
			if (ZallalinSDK.Instance ().TotalPurchaseCount () != 0) {
				GetFirstPurchaseReward ();
				PlayerPrefs.SetInt ("FirstPurchaseReward", 1);
			}
		}

	}

	public void GetFirstPurchaseReward()
	{
		// The tip panel opens after 0.5 s and firstShowAction runs with it; the panel's animation
		// plays one second later.
		DG.Tweening.DOVirtual.DelayedCall(0.5f,delegate() {
			WidgetManager.Instance.Push (WidgetName.FirstPuechaseTipPanel, true, false, false, false);
			FirstPurchaseTipW widget = WidgetManager.Instance.GetWidget (WidgetName.FirstPuechaseTipPanel) as FirstPurchaseTipW;
			DOVirtual.DelayedCall (1, delegate() {
				widget.PlayAnim ();
			});
			if (firstShowAction != null) {
				firstShowAction.Invoke ();	
			}
		});
	}
}
