/*
 * Drives the first-purchase shop panel: it keeps local lists of car and scene data, has
 * FirstPurchaseFill create one FirstPurchaseItem per offer, and marks each offer available or not
 * from those lists. FistPurchase grants a bought offer by its type, unlocking the matching car or
 * scene in the lists or paying cash, and then posts a refresh notification. OnLeft and OnRight
 * step selectType1.nowPage within its range and darken the button at either end.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using WelbeVel.Rateme;
using GameDataEditor;


/// <summary>
/// First purchase control.
/// 控制第一次购买
/// </summary>
public class FirstPurchaseControl : MonoBehaviour
{
	public SelectType1 selectType1;

	public Button leftButton;
	public Button rightButton;

	public FirstPurchaseFill purchaseFill;

	public List<GDECarData> cars = new List<GDECarData>();
	public List<GDESceneData> scenes = new List<GDESceneData>();


	void Start ()
	{
		purchaseFill.CreateItems ();
	}

	/// <summary>
	/// Cars come from Garage.single when a garage exists, else from Main's car data, and scenes
	/// always come from Main; every created item then gets its state.
	/// </summary>
	public void CheckItems()
	{
		//车辆
		Garage garage = Garage.single;
		if (garage != null) {
			cars.Clear ();
			cars.AddRange (garage.cars);	
		} else {
			cars = Main.Sington().GetDataList<GDECarData>();
		}
		scenes = Main.Sington().GetDataList<GDESceneData>();
		if (purchaseFill.itemButtons.Count == 0) {
			purchaseFill.CreateItems ();
		}
		//设定状态
		for (int i = 0; i < purchaseFill.itemButtons.Count; i++) {
			CheckFistPurchaseItem(purchaseFill.itemButtons[i]);
		}
	}

	/// <summary>
	/// Vehicle and Scene offers stay available only while the car or scene with the matching
	/// unLockItem key is still locked, and cash packs are always available. An unknown type or no
	/// match leaves the item's previous state.
	/// </summary>
	public void CheckFistPurchaseItem(FirstPurchaseItem evt)
	{
		GDEUnLockItemData item = evt.item;
		//车辆
		if (item.itemType.Key == GDEItemTypeDataKeys.Vehicle.ToString ()) {
			for (int i = 0; i < cars.Count; i++) {
				if (cars [i].unLockItem.Key == item.Key) {
					evt.SetAvailable (!cars [i].isunlcok);
					break;
				}
			}
		} else if (item.itemType.Key == GDEItemTypeDataKeys.CashPack.ToString ()) {
			evt.SetAvailable (true);
		} else if (item.itemType.Key == GDEItemTypeDataKeys.Scene.ToString()) {
			for (int i = 0; i < scenes.Count; i++) {
				if (scenes[i].unLockItem.Key == item.Key) {
					evt.SetAvailable(!scenes[i].isunlcok);
					break;
				}
			}	
		}


	}

	/// <summary>
	/// Listeners are added on enable and removed on disable, so toggling the panel never registers
	/// OnLeft or OnRight twice.
	/// </summary>
	void OnEnable()
	{
		leftButton.onClick.AddListener (OnLeft);
		rightButton.onClick.AddListener (OnRight);
	}
	void OnDisable()
	{
		leftButton.onClick.RemoveListener (OnLeft);
		rightButton.onClick.RemoveListener (OnRight);
	}

	public void FistPurchase(FirstPurchaseItem evt)
	{
		GDEUnLockItemData item = evt.item;
		//车辆
		if (item.itemType.Key == GDEItemTypeDataKeys.Vehicle.ToString ()) {
			for (int i = 0; i < cars.Count; i++) {
				if (cars [i].unLockItem.Key == item.Key) {
					CarReward (cars [i].Key);
					break;
				}	
			}
		} else if (item.itemType.Key == GDEItemTypeDataKeys.CashPack.ToString ()) {
			CashReward (item.coin);
		} else if (item.itemType.Key == GDEItemTypeDataKeys.Scene.ToString()) {
			for (int i = 0; i < scenes.Count; i++) {
				if (scenes [i].unLockItem.Key == item.Key) {
					MapReward(scenes[i].Key);
					break;
				}	
			}
		}
		
	}

	/// <summary>
	/// 现金奖励
	/// </summary>
	/// <param name="number">现金数量</param>
	public void CashReward(int number)
	{
		Main.EarnMoney (number, false);
	}

	/// <summary>
	/// 车辆奖励
	/// </summary>
	public void CarReward(string carkey)
	{
		// A key not found in cars gives -1 and unlocks nothing, but the refresh notification is
		// still posted.
		int rewardIndex = Main.GetListIndex<GDECarData> (cars, carkey);
		if (rewardIndex != -1) {
			cars [rewardIndex].isunlcok = true;
		}
		NotificationCenter.DefaultCenter.PostNotification (this, "FreashPage");
	}

	/// <summary>
	/// 地图奖励
	/// </summary>
	public void MapReward(string mapKey)
	{
		int rewardIndex = Main.GetListIndex<GDESceneData> (scenes, mapKey);
		if (rewardIndex != -1) {
			scenes [rewardIndex].isunlcok = true;
		}
		NotificationCenter.DefaultCenter.PostNotification (this, "SceneSelectFreashPage");
	}

	public void OnLeft()
	{
		if (selectType1.nowPage > 0) {
			leftButton.GetComponent<Image>().color = Color.white;
			rightButton.GetComponent<Image>().color = Color.white;
			selectType1.nowPage--;
		} else {
			leftButton.GetComponent<Image>().color = Color.black;
		}
	}

	/// <summary>
	/// With maxPage 3, pages run from 0 to 2, so at nowPage 2 a press only turns the right button
	/// black.
	/// </summary>
	public void OnRight()
	{
		//计算当前应该显示的页，当大于总页数时
		if (selectType1.nowPage < selectType1.maxPage - 1) {
			leftButton.GetComponent<Image>().color = Color.white;
			rightButton.GetComponent<Image>().color = Color.white;
			selectType1.nowPage++;
		} else {
			rightButton.GetComponent<Image>().color = Color.black;

		}
	}
}
