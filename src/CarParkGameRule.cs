/*
 * Runs one play session of the truck-parking game: it picks and builds the level, spawns the
 * player's vehicle with its chosen trash body, counts the timer down, and turns notifications from
 * the level into UI, camera, win and fail steps. Awake picks the level data, and Start registers
 * the notification handlers, builds the level through OrdinaryLoad or the free-mode prefab, spawns
 * the car and starts the first mission node after a delay. In free mode each completed mission
 * adds money and swaps in another random level. TimeManager.scale is the shared pause switch:
 * pause, win and fail set it to 0, and every scene-leaving button sets it back to 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using eeGames.Widget;
using GameDataEditor;
using UnityEngine;

public class CarParkGameRule : MonoBehaviour {
	public GameState gameState;
	public MissionInfo levelMissionInfo;
	public SmoothFollow followCamera;
	public Transform cameraNormalParent;
	public Transform cameraTransform;
	public GameObject player;
	public RCCCarControllerV2 userCar;
	public VehiclePositionAiControl userCarPositionAi;
	public TrashmasterCarAnimator trashmasterAnimator;
	public TrashmasterBehaviourControl trashmaster;
	public PathWalker trashmasterPathWalker;
	public SpecialCameraView trashmasterSpecialCameraView;
	public SpecialView currentSpecialView;
	public string clearTrashActionCameraViewName;
	public string collectTrashActionCameraViewName;
	public string connectTrashcanActionCameraviewName;
	public string firstCameraViewName;
	/// <summary>
	/// Names of the follow-camera views to cycle through; nowCameraIndex indexes this array and
	/// always wraps modulo its length.
	/// </summary>
	public string[] cameraList;
	public CarParkUICtrl uiCtrl;
	/// <summary>
	/// Seconds left in the level. Update counts it down normally and up in EditorLevel mode, and
	/// ShowWinUI turns what is left into stars and bonus money.
	/// </summary>
	public float time = 100;
	public float hp = 3;
	public int level = 1;
	/// <summary>
	/// Seconds Start waits before calling MissionStart on the level's start node.
	/// </summary>
	public float startPointDelayTime = 4;
	public int nowCameraIndex;
	public bool loadExcelData = false;
	public GameDataEditor.GDELevelData nowLevelData;
	/// <summary>
	/// Set by CarDead so the timeout check in Update fires only once.
	/// </summary>
	public bool isFail;
	/// <summary>
	/// Editor test mode: the level is taken from the scene instead of from user data, and the timer
	/// counts up from 1.
	/// </summary>
	public bool EditorLevel;

	public List<string> timeToClearTrashStrList = new List<string>();
	public float timeToclearTrashStrDelay = 1;

	public List<string> notEnoughSpaceToColloceNextTrashcanStrList = new List<string>();
	public float notEnoughSpaceStrDelay;

	public List<string> emptyTrashmasterCurrentTrashWeightList = new List<string>();
	public float emptyTrashmasterStrDelay = 1;

	public float firstCarBackwardDuration = 3;
	public TrashcanLoader trashcanLoader;

	public MenuTipInfo trashmasterCapacityTips;

	public string timeToClearTrashStr{
		get{
			// Joins the configured lines with newlines; an empty list gives an empty string.
			return StringArrayMeessage(timeToClearTrashStrList,true);
		}
	}
	
	public string notEnoughSpaceToColloceNextTrashcanStr{
		get{
			return StringArrayMeessage(notEnoughSpaceToColloceNextTrashcanStrList,true);
		}
	}
	
	public string emptyTrashmasterCurrentTrashWeight{
		get{
			return StringArrayMeessage(emptyTrashmasterCurrentTrashWeightList,true);
		}
	}
	
	public bool hasCheckFirstCarBackward;
	public GameDataEditor.GDECarData nowCarData;
	public TrashcanCreator levelTrashcanCreator;

	private bool isFreeMod;
	private float s1Time;
	private float s2Time;
	private float s3Time;
	public bool hasWin;
	/// <summary>
	/// Set in Awake, so other scripts can reach this instance from their own Start.
	/// </summary>
	public static CarParkGameRule single;

	/// <summary>
	/// Level numbers free mode may pick from; RandomCreateLevel removes any number whose prefab
	/// fails to load, and an empty list means a random level from 4 to 19.
	/// </summary>
	public List<int> freshmodeLevels = new List<int>();
	private int nowtempFreshModeLevelIndex;
	public GameObject freeModeLevel;

	/// <summary>
	/// Reads the mode once. Outside free mode it loads the trashcan setup for the saved level, and
	/// it reloads the game level if that setup's day or night flag does not match the scene name,
	/// for example day data inside a scene whose name contains "Night".
	/// </summary>
	void Awake(){
		isFreeMod = ModeInfo.GetSington().IsInFreeMode();
		if(!isFreeMod){
			levelTrashcanCreator = TrashcanCreator.LoadLevelTrashcanCreator(Main.Sington().GetUserData().nowlevel);
			
			if((levelTrashcanCreator.GetIsDayTime() && Application.loadedLevelName.Contains("Night")) || 
			   (!levelTrashcanCreator.GetIsDayTime() && Application.loadedLevelName.Contains("Day"))){
				Loading.LoadGameLevel();
				Debug.LogError("Error Level Data");
			}
			
			uiCtrl.gameMap.ToggleDayTimeMap(levelTrashcanCreator.GetIsDayTime());
			level = Main.Sington().GetUserData().nowlevel;
			FreshNowLevelData();
		}
		
		single = this;
	}
	void FreshNowLevelData(){
		nowLevelData = Main.Sington().GetNowLevelData(level);
	}

	public void RecivedTrashmaster(NotificationCenter.Notification note){
		trashmaster = note.sender as TrashmasterBehaviourControl;
	}

	bool isFirstInGame = true;
	/// <summary>
	/// Wraps the interstitial ad in try/catch so an ad failure cannot stop the level from being set
	/// up.
	/// </summary>
	void Start () {
		try{
			ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHeyzapAds);
		}catch{
			Debug.Log("插入广告 Error");
		}
		// Each registered name matches a method of this class with the same name.
		NotificationCenter.DefaultCenter.AddObserver(this,"ParkComplete");
		NotificationCenter.DefaultCenter.AddObserver(this,"BusPeopleGoInOver");
		NotificationCenter.DefaultCenter.AddObserver(this,"MissionComplete");
		NotificationCenter.DefaultCenter.AddObserver(this,"HitSomeThing");
		NotificationCenter.DefaultCenter.AddObserver(this,"RideCar");
		NotificationCenter.DefaultCenter.AddObserver(this,"UnRideCar");
		NotificationCenter.DefaultCenter.AddObserver(this,"ArcShapeAction");
		NotificationCenter.DefaultCenter.AddObserver(this,"ClearTrash");
		NotificationCenter.DefaultCenter.AddObserver(this,"HideClearTrashButton");
		NotificationCenter.DefaultCenter.AddObserver(this,"CollectTrash");
		NotificationCenter.DefaultCenter.AddObserver(this,"HideCollectTrashButton");

		NotificationCenter.DefaultCenter.AddObserver(this,"CheckTrashmasterRemainCapacity");
		NotificationCenter.DefaultCenter.AddObserver(this,"TimeToClearTrash");
		NotificationCenter.DefaultCenter.AddObserver(this,"NotEnoughSpaceToColloceNextTrashcan");
		NotificationCenter.DefaultCenter.AddObserver(this,"TrashmasterEmptyWarning");
		NotificationCenter.DefaultCenter.AddObserver(this, "TriggerDeathHole");

		NotificationCenter.DefaultCenter.AddObserver(this, "CheckFirstLevelAnimation");
		NotificationCenter.DefaultCenter.AddObserver(this, "RecivedTrashmaster");
		NotificationCenter.DefaultCenter.AddObserver(this, "GetCash");

		Invoke("PlayMusic",0.1f);

		if(isFreeMod){
			CreateFreeModeLevel();
		}else{
			OrdinaryLoad();
		}
		
		// The level's start node gives both the spawn pose for the car and the mission chain
		// started below.
		InitTrashmaterNode startpoint = levelTrashcanCreator.initNode;
		Debug.Log(startpoint.name);
		Debug.Log(startpoint.GetTargetPosition());

		GameObject userCarObject = ((GameObject)Instantiate(Resources.Load("Bus/" + Main.Sington().GetUserData().nowcar), 
		                                                    startpoint.GetTargetPosition(), startpoint.transform.rotation));

		// Loads the chosen car's data record; its current_master key names the trash body prefab
		// mounted on the car next.
		Main.Sington().GetGameDate().TryGetCustom(Main.Sington().GetUserData().nowcar, out nowCarData);
		
		GameObject masterObject = ((GameObject)Instantiate(Resources.Load("Bus/" + nowCarData.current_master.Key)));
		// Parents the body under the car's mount point and resets its local position, rotation and
		// scale so it sits exactly on that point.
		masterObject.transform.parent = TrashmasterBehaviourControl.GetTargetPosition(userCarObject.transform);
		
		masterObject.transform.localPosition = Vector3.zero;
		masterObject.transform.localRotation = Quaternion.identity;
		masterObject.transform.localScale = Vector3.one;


		// These components are looked up on the freshly spawned car, so the camera, skip and
		// action handlers below only work after this point in Start.
		trashmasterAnimator = userCarObject.GetComponentInChildren<TrashmasterCarAnimator>();
		trashmasterAnimator.Init();
		trashmasterAnimator.gameRule = this;
		
		trashmasterSpecialCameraView = userCarObject.GetComponentInChildren<SpecialCameraView>();
		
		userCar = userCarObject.GetComponent<RCCCarControllerV2>();
		trashmasterPathWalker = userCarObject.GetComponent<PathWalker>();
		followCamera.target = userCarObject.transform;
		followCamera.UpdateCamera(true);
		if(!isFirstInGame && isFreeMod){
			startpoint.setPosition = false;
		}
		DOVirtual.DelayedCall(startPointDelayTime ,() => {
			startpoint.MissionStart();
		});

		isFirstInGame = false;
	}
	/// <summary>
	/// Reads the three time thresholds, then waits frame by frame while time is above each one in
	/// turn, g3st first, then g2st, then g1st; each time one is reached it plays the next BestStar
	/// tween and puts the next threshold in the best-time label.
	/// </summary>
	IEnumerator DetactTime(){
		s1Time = nowLevelData.g1st;
		s2Time = nowLevelData.g2st;
		s3Time = nowLevelData.g3st;
		uiCtrl.bestTime.text = uiCtrl.GetTimeString(s3Time);
		while(time > s3Time){
			yield return null;
		}
		UITween.ShowTween("BestStar1");
		uiCtrl.bestTime.text = uiCtrl.GetTimeString(s2Time);
		while(time > s2Time){
			yield return null;
		}
		UITween.ShowTween("BestStar2");
		uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
		while(time > s1Time){
			yield return null;
		}
		UITween.ShowTween("BestStar3");
		uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
	}

	int FreeRewardMoney;
	
	/// <summary>
	/// Sets a very large timer, resets the free-mode reward total and builds a random level.
	/// </summary>
	void FreeModLoad(){
		UITween.SetTweenTarget("FreeHideAnim");
		time = 999999;
		FreeRewardMoney = 0;
		RandomCreateLevel();
		
		if(GoogleAnalyticsV4.instance)	GoogleAnalyticsV4.instance.LogEvent("PlayLevel","EndlessMode","money",0);

	}

	void CreateFreeModeLevel(){
		levelTrashcanCreator = ((GameObject)Instantiate(Resources.Load("Level/FreeMode"))).GetComponent<TrashcanCreator>();;
		
	}


	
	/// <summary>
	/// Clears the old level's mission nodes and destroys it before the new one is loaded, so only
	/// one TrashcanCreator is live.
	/// </summary>
	void RandomCreateLevel(){
		if(levelTrashcanCreator){
			levelTrashcanCreator.ClearMissionNodes();
			Destroy(levelTrashcanCreator.gameObject);
		}
		
		GameObject levelObject = null;
		// Makes at most 20 load attempts. With an empty list the pick is Random.Range(4,20), an
		// int from 4 to 19.
		var tryIndexCount = 20;
		while(levelObject == null && tryIndexCount > 0){
			tryIndexCount--;

			if(freshmodeLevels.Count == 0){
				nowtempFreshModeLevelIndex = UnityEngine.Random.Range(4,20);
			}else{
				// Picks an index from a range 100 times the list size, then takes it modulo the
				// count; for 3 entries the roll is 0..299 and the index is 0..2.
				nowtempFreshModeLevelIndex = freshmodeLevels[UnityEngine.Random.Range(0,(freshmodeLevels.Count * 100)) % freshmodeLevels.Count];
			}
			
			levelObject = Resources.Load<GameObject>("Level/Level" + nowtempFreshModeLevelIndex );
			if( levelObject == null && freshmodeLevels.Count > 0){
				// Removes a number whose prefab does not exist so later attempts cannot pick it
				// again.
				freshmodeLevels.Remove(nowtempFreshModeLevelIndex);
			}
		}
		Debug.Log("载入第+ [" + nowtempFreshModeLevelIndex + "] 关");
		// The picked level number also selects the level data record, which FreeLevelComplete
		// reads for its reward.
		level = nowtempFreshModeLevelIndex;
		
		FreshNowLevelData();

		levelTrashcanCreator = Instantiate(levelObject).GetComponent<TrashcanCreator>();
		levelTrashcanCreator.LevelInit();

		levelMissionInfo.Init();
		// The new level's chain starts where the truck is; it is not moved to the start node.
		levelTrashcanCreator.initNode.setPosition = false;
		levelTrashcanCreator.initNode.MissionStart();
		
		
		
		// On the first load the camera is pointed at the user car and refreshed at once.
		if(isFirstInGame){
			followCamera.target = userCar.transform;
			followCamera.UpdateCamera(true);
		}
	}

	
	/// <summary>
	/// Normal play loads the prefab "Level/Level" plus the saved level number and takes the time
	/// limit from that level's data.
	/// </summary>
	void OrdinaryLoad(){
		if(!EditorLevel){		
			level = Main.Sington().GetUserData().nowlevel;
			FreshNowLevelData();
			levelTrashcanCreator = ((GameObject)Instantiate(Resources.Load("Level/Level" + level))).GetComponent<TrashcanCreator>();
			
			time = Main.Sington().GetNowLevelData(level).Time;
		}else{
			
			if(levelTrashcanCreator == null){
				levelTrashcanCreator = FindObjectOfType<TrashcanCreator>();
			}
			time  = 1;
			// Takes the level number from the scene object's name, so "Level7(Clone)" gives 7; the
			// name must reduce to an integer or int.Parse throws.
			level = int.Parse(levelTrashcanCreator.name.Replace("Level","").Replace("(Clone)",""));
			FreshNowLevelData();
		}
		UITween.SetTweenHide("FreeHideAnim");
		
		
		levelTrashcanCreator.LevelInit();
		
		levelMissionInfo.Init();
		// The star-threshold coroutine is started only on this path, not for free mode.
		StartCoroutine(DetactTime());

		if(GoogleAnalyticsV4.instance)	GoogleAnalyticsV4.instance.LogEvent("PlayLevel","Level"+level,"money",0);	
	}
	
	
	/// <summary>
	/// Only on saved level 2, and after one second, it shows one tip if the trash body is full and
	/// another if it is not.
	/// </summary>
	public void ShoeLevelTip2(){
		if(Main.Sington().GetUserData().nowlevel == 2){
			if(levelMissionInfo.trashmasterCurrentTrashWeightValue >= levelMissionInfo.trashmasterFullCapacityValue){
				Invoke("ShowTipLevel2",1);
			}else{
				Invoke("ShowTipLevel2_2",1);
			}
		}
	}

	/// <summary>
	/// Acts only on its first notification. On level 1 outside free mode it drives the car to the
	/// level's "TargetbackwardPoint" child, if there is one, and FinishFirstLevelAnimation runs
	/// when the car gets there.
	/// </summary>
	public void CheckFirstLevelAnimation(NotificationCenter.Notification note){
		if(hasCheckFirstCarBackward){
			return;
		}

		hasCheckFirstCarBackward = true;

		if(level == 1 && !isFreeMod){
			Transform targetPoint = levelTrashcanCreator.transform.FindChild("TargetbackwardPoint");
			if(targetPoint != null){
				userCarPositionAi = userCar.gameObject.GetComponent<VehiclePositionAiControl>();
				userCarPositionAi.BeginMoveTargetPosition(targetPoint, userCarPositionAi.pointCondition, FinishFirstLevelAnimation);
			}
		}


		if(Main.Sington().GetUserData().nowlevel == 1 && !isFreeMod){
			Invoke("ShowTipLevel3",0.5f);
		}

	}

	/// <summary>
	/// Gives control back to the player after the scripted reverse, then shows the first tip.
	/// </summary>
	public void FinishFirstLevelAnimation(){
		userCar.canControl = true;
		ShowTipLevel1();
	}

	void ShowTipLevel1(){
		Instantiate(Resources.Load("TipLevel1"));
	}

	void ShowTipLevel2(){
		Instantiate(Resources.Load("TipLevel2"));
	}

	void ShowTipLevel2_2(){
		Instantiate(Resources.Load("TipLevel2_2"));
	}

	void ShowTipLevel3(){
		Instantiate(Resources.Load("TipLevel3"));
	}

	void ShowTipLevel3_2(){
		Instantiate(Resources.Load("TipLevel3_2"));
	}

	void PlayMusic(){
		MasterAudio.StartPlaylist("InGame");
		MasterAudio.TriggerRandomPlaylistClip();
	}
	
	/// <summary>
	/// The countdown pauses while the trash body is in an action state or the game is paused; the
	/// timeout check below is skipped in free mode.
	/// </summary>
	void Update () {
		if(!EditorLevel){
			if(time > 0){
				if(!trashmasterAnimator.trashmaster.inActionState){
					if(gameState != GameState.pause){
						time -= Time.deltaTime;
					}
				}
			}
		}else{
			time += Time.deltaTime;
		}
				
		if(!isFreeMod && time <=0 && !isFail){
			CarDead();
		}
		
	}

	/// <summary>
	/// Freezes game time, marks the fail state, shows an ad (a house ad on level 1 outside free
	/// mode) and opens the fail panel.
	/// </summary>
	void ShowFail(){
		TimeManager.scale = 0;
		gameState = GameState.fail;
		if(level == 1 && !isFreeMod){
			ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHouseAd);
		}else{
			ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHeyzapAds);
		}
		uiCtrl.OpenFail();
	}
	
	/// <summary>
	/// Switches to the view named "Camera2" and locks the controls until BusPeopleGoInOver unlocks
	/// them.
	/// </summary>
	void ParkComplete(NotificationCenter.Notification note){
		followCamera.ChangeCameraByName("Camera2");
		userCar.canControl = false;
	}
	
	public void TriggerDeathHole(NotificationCenter.Notification note){

	}
	
	void BusPeopleGoInOver(NotificationCenter.Notification note){
		
		userCar.canControl = true;
		// Restores the view the player had last chosen from cameraList.
		followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
	}
	
	void MissionComplete(NotificationCenter.Notification note){
		
		if(level == 1 && !isFreeMod){
			ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHouseAd);
		}else{
			ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHeyzapAds);
		}

		// Outside free mode it records the win, freezes time, plays the level-complete sound and
		// opens the win UI two seconds later; in free mode it goes on to the next level.
		if(!isFreeMod){
			hasWin = true;
			TimeManager.scale = 0;
			gameState = GameState.win;
			MasterAudio.StopAllPlaylists();
			MasterAudio.PlaySound("LevelComplete");
			DOVirtual.DelayedCall(2,ShowWinUI);
		}else{
			FreeLevelComplete();
		}
	}
	
	/// <summary>
	/// Adds this level's freeModeRewarRatio to the player's money and to the running total shown in
	/// the add animation, then loads the next random level.
	/// </summary>
	void FreeLevelComplete(){
		var continueMoney = Main.Sington().GetNowLevelData(level).freeModeRewarRatio;
		FreeRewardMoney += continueMoney;
		Main.EarnMoney(continueMoney, true);
		UITextAddAnimation.PlayAddAnim(FreeRewardMoney);

		FreeModHit.ShowHit(string.Format("mission complete  +{0}!",continueMoney));
		
		MasterAudio.PlaySound("Buy");
		
		RandomCreateLevel();
	}
	
	
	public void CarDead2(){
		CarDead("Game Over!");
	}
	
	
	/// <summary>
	/// Zeroes the timer, sets isFail, shows the message and opens the fail panel after one second.
	/// </summary>
	public void CarDead(string  deadInfo = "Time Out!"){
		time = 0;
		isFail = true;
		uiCtrl.ShowInfo(deadInfo);
		DOVirtual.DelayedCall(1 ,ShowFail);
		MasterAudio.PlaySound("TimeOut");
	}
	
	void RideCar(NotificationCenter.Notification note){
		player.SetActive(false);
		// The notification data holds the trigger under the key "RideCar"; the camera follows that
		// trigger's car.
		followCamera.target = (note.data["RideCar"] as RideTriger).car.transform;
		followCamera.ChangeCameraByName("Camera2");
	}
	void UnRideCar(NotificationCenter.Notification note){
		player.SetActive(true);
		followCamera.target = player.transform;
		player.transform.position = (note.data["RideCar"] as RideTriger).transform.position;
		followCamera.ChangeCameraByName("Camera1");
	}
	
	
	/// <summary>
	/// Each threshold that the remaining time is above gives one star and adds 0.3 s before the
	/// summary shows. For example, time 50 with g1st 30, g2st 45 and g3st 60 gives 2 stars and a
	/// 1.6 s delay.
	/// </summary>
	void ShowWinUI(){
		hasWin = true;
		uiCtrl.OpenWin();
		UITween.SetTweenHide("winOver");
		UITween.SetTweenHide("winOverButton");
		UITween.SetTweenHide("NewRecord");
		UITween.SetTweenHide("Star1");
		UITween.SetTweenHide("Star2");
		UITween.SetTweenHide("Star3");
		int nowStars = 0;	
		float showUITime = 1.0f;	
		nowLevelData = Main.Sington().GetNowLevelData(level);
		if( time > nowLevelData.g1st){
			showUITime += 0.3f;
			UITween.ShowTween("Star1");
			nowStars += 1;
		}
		if( time > nowLevelData.g2st){
			UITween.ShowTween("Star2");
			showUITime += 0.3f;
			nowStars += 1;
		}
		if( time > nowLevelData.g3st){
			UITween.ShowTween("Star3");
			showUITime += 0.3f;
			nowStars += 1;
		}

		int totalMoney = 0;
		int addStar = 0;

		// Only stars beyond the level's saved best earn money: a saved best of 1 and a new result
		// of 2 adds 1 star worth one times the level's money, and the saved best is raised.
		if(nowStars > nowLevelData.nowStars)
		{
			addStar = (nowStars - nowLevelData.nowStars);
			totalMoney = (nowStars - nowLevelData.nowStars) * nowLevelData.money;
			nowLevelData.nowStars = nowStars;
		}
		//解锁下一关
		Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel+1).isunlcok = true;
		
		// The time bonus truncates both factors, so time 50.7 and bounsRatio 2.5 give 50 * 2 =
		// 100.
		uiCtrl.SetWinInfo(totalMoney, ((int)time * (int)nowLevelData.bounsRatio),"x" + addStar,"x" + nowLevelData.money,"x" + (int) time,"x" + ((int)nowLevelData.bounsRatio).ToString());
		Main.EarnMoney(totalMoney + (int)time * (int)nowLevelData.bounsRatio, false);

		DOVirtual.DelayedCall(showUITime, ShowWinInfoMenu);
		CheckUnlockTip(showUITime);
	}

	void ChecButton(){
		
	}

	/// <summary>
	/// Shows the free-mode tip once the total star count reaches the unlock number and the
	/// free-mode-entered PlayerPrefs key is still 0, which is also what an unset key returns.
	/// </summary>
	private static  void CheckUnlockTip(float delayShowWinOverTime){
		if(ModeInfo.GetSington().NowStarNumber() >= Main.Sington().GetUserData().unlockStarsNumber 
		   && PlayerPrefs.GetInt(ModeInfo.GetSington().HaveEnteredFreeMode) == 0){
			UITween.ShowTween("FreemodeTip");
		}
	}

	/// <summary>
	/// Shows the summary, then after half a second passes the level to the rate-me handler, which
	/// reveals the buttons in its callback.
	/// </summary>
	public void ShowWinInfoMenu(){
		UITween.ShowTween("winOver");
		DOVirtual.DelayedCall(0.5f, () => {
			WelbeVel.Rateme.RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(), ()=>{
				UITween.ShowTween("winOverButton");											
			});
		});
	}

	void HitSomeThing(NotificationCenter.Notification note){
		
	}

	/// <summary>
	/// Camera switching is ignored while the player has no control.
	/// </summary>
	public void CameraNextChange(){
		if(!userCar.canControl){
			return;
		}
			
		NextCameraView();
	}

	/// <summary>
	/// True only when the flag's action view is the camera that is active now.
	/// </summary>
	public bool CheckActionCameraView(ActionFlags actionViewFlag){
		bool returnValue = false;
		if(actionViewFlag == ActionFlags.CollectTrashAction && followCamera.cameraName == collectTrashActionCameraViewName){
			returnValue = true;	
		}else if(actionViewFlag == ActionFlags.ClearTrashAction && followCamera.cameraName == clearTrashActionCameraViewName){
			returnValue = true;	
		}
		return returnValue;
	}

	/// <summary>
	/// Any action flag hides the driving controls and, if skipFlag is set, shows the skip button.
	/// NoAction restores the controls and reapplies the player's view through NextCameraView(0).
	/// </summary>
	public void ToggleActionCameraView(ActionFlags actionViewFlag, bool skipFlag = true){
		Debug.Log("ToggleActionCameraView" + actionViewFlag + " --> Skip Flag :" + skipFlag + " --> Time :" + Time.time);
		if(actionViewFlag != ActionFlags.NoAction){
			if(skipFlag){
				uiCtrl.ToggleSkipButton(true,1);
			}
			uiCtrl.ToggleControlButton(false);
			if(actionViewFlag == ActionFlags.CollectTrashAction){
				// CheckSpecialViewName also reparents the camera as a side effect, so it is more
				// than a test.
				if(CheckSpecialViewName(collectTrashActionCameraViewName)){
					followCamera.ChangeCameraByName(collectTrashActionCameraViewName);
				}

			}else if(actionViewFlag == ActionFlags.ClearTrashAction){
				if(CheckSpecialViewName(clearTrashActionCameraViewName)){
					followCamera.ChangeCameraByName(clearTrashActionCameraViewName);
				}				
			}
		}else{
			uiCtrl.ToggleSkipButton(false,0);
			uiCtrl.ToggleControlButton(true);
			NextCameraView(0);
			followCamera.UpdateCamera(true);
			followCamera.UpdateCamera(true);
			followCamera.UpdateCamera(true);
		}
	}

	/// <summary>
	/// While an action view is active only a step of 0 gets through. A step of 0 on the
	/// trashcan-connect view becomes 1, so that view is left rather than reapplied.
	/// </summary>
	public void NextCameraView(int nextStep = 1){
		if(followCamera.cameraName == collectTrashActionCameraViewName || followCamera.cameraName == clearTrashActionCameraViewName){
			if(nextStep != 0){
				return;
			}
		}

		if(cameraList[nowCameraIndex] == connectTrashcanActionCameraviewName && nextStep == 0){
			nextStep = 1;
		}

		nowCameraIndex += nextStep;
		SetCameraView(nowCameraIndex);
	}

	
	/// <summary>
	/// The index wraps, so with 4 views an index of 4 becomes 0. A special view name only reparents
	/// the camera; a normal name that the follow camera rejects moves on to the next entry.
	/// </summary>
	public void SetCameraView(int targetCameraView){
		nowCameraIndex = targetCameraView;
		nowCameraIndex %= cameraList.Length;
		if(!CheckSpecialViewName(cameraList[nowCameraIndex])){
			if(!followCamera.ChangeCameraByName(cameraList[nowCameraIndex])){
				NextCameraView();			
			}else{
				if(followCamera.cameraName == firstCameraViewName || followCamera.cameraName == connectTrashcanActionCameraviewName){
					followCamera.UpdateCamera(true);	
				}
			}
		}
	}

	/// <summary>
	/// Returns true and parents the camera to the special view when the trash body has one by this
	/// name. Otherwise it returns the camera to its normal parent if a special view was active.
	/// </summary>
	bool CheckSpecialViewName(string targetViewName){
		SpecialView targetSpecialView = trashmasterSpecialCameraView.SetSpecialView(targetViewName);
		if(targetSpecialView != null){
			SetCameraParent(targetSpecialView);
			return true;
		}else{
			if(currentSpecialView != null){
				SetCameraParent(null);
			}			
		}
		return false;
	}

	/// <summary>
	/// Resets local position and rotation so the camera sits exactly on its new parent.
	/// </summary>
	void SetCameraParent(SpecialView targetSpecialView){
		if(targetSpecialView == null){
			cameraTransform.parent = cameraNormalParent;
			cameraTransform.localPosition = Vector3.zero;
			cameraTransform.localRotation = Quaternion.identity;
		}else{
			cameraTransform.parent = targetSpecialView.targetTransform;
			cameraTransform.localPosition = Vector3.zero;
			cameraTransform.localRotation = Quaternion.identity;
		}
		currentSpecialView = targetSpecialView;
	}


	/// <summary>
	/// If the car is walking a path, a 1.5 s black screen skips the path and the action is skipped
	/// 0.85 s later. Otherwise a 1 s black screen skips the action alone.
	/// </summary>
	public void OnSkipTrashmasterAnimation(){
		bool isNormal = true;
		if(trashmasterPathWalker.walking){
			BlackScreen.PlayBlack(() => {
				trashmasterPathWalker.Skip();
			}
			,1.5f);
			isNormal = false;
		}
		if(isNormal){
			BlackScreen.PlayBlack(() => {
				trashmaster.Skip();
			},1);
		}else{
			
			DOVirtual.DelayedCall(0.85f,()=>{
				trashmaster.Skip();
			});
		}
		uiCtrl.ToggleSkipButton(false,0);
	}

	public void ArcShapeAction(NotificationCenter.Notification note){
		// When the button cannot be shown, which is when the toggle returns false, the action runs
		// at once as if it had been clicked.
		if(!uiCtrl.ToggleArcShapeButton(true)){
			ArcShapeActionButtonClick();
		}else{
			uiCtrl.ToggleSkipButton(false,0);
			trashmaster.inSkip = false;
		}
	}

	public void ArcShapeActionButtonClick(){
		Debug.Log("play animation2");
		uiCtrl.ToggleArcShapeButton(false);
		trashmaster.NextMission();
		// The level-2 tip check waits 13 seconds after the next mission starts.
		DOVirtual.DelayedCall(13 ,()=>{
			ShoeLevelTip2();
		});
		uiCtrl.ToggleSkipButton(true,0.5f);
	}

	public void ClearTrash(NotificationCenter.Notification note){
		Transform backwardTarget = null;
		// A Transform sender becomes the pivot the truck backs toward; any other sender, or none,
		// leaves it null.
		if(note != null && note.sender != null){
			backwardTarget = note.sender as Transform;
		}
		trashmasterAnimator.backwardPivotTransform = backwardTarget;
		if(!uiCtrl.ToggleClearTrashToggle(true)){
			ClearTrashButtonClick();
		}else{
			uiCtrl.ToggleSkipButton(false,0);
		}
	}

	public void ClearTrashButtonClick(){
		Debug.Log("play animation");
		HideClearTrashButton(null);
		trashmasterAnimator.ClearTrash();
		uiCtrl.ToggleSkipButton(true,0.5f);
	}

	public void HideClearTrashButton(NotificationCenter.Notification note){
		uiCtrl.ToggleClearTrashToggle(false);
	}
	public void CollectTrash(NotificationCenter.Notification note){
		Debug.Log("Begin CollectTrash");
		if(!uiCtrl.ToggleCollectTrashToggle(true)){
			CollectTrashButtonClick();
		}
	}
	
	public void CollectTrashButtonClick(){
		HideCollectTrashButton(null);
		trashmasterAnimator.CollectionTrash();
	}
	
	public void HideCollectTrashButton(NotificationCenter.Notification note){
		uiCtrl.ToggleCollectTrashToggle(false);
	}

	/// <summary>
	/// Suggests emptying when the free space is smaller than the heaviest trashcan; full 100,
	/// current 85 and heaviest 20 leave 15 &lt; 20, so the tip shows.
	/// </summary>
	public void CheckTrashmasterRemainCapacity(NotificationCenter.Notification note){
		if(levelMissionInfo.trashmasterFullCapacityValue 
		   - levelMissionInfo.trashmasterCurrentTrashWeightValue < trashcanLoader.GetMaximunTrashWeight()){
			TimeToClearTrash(null);
		}
	}

	public void TimeToClearTrash(NotificationCenter.Notification note){
		// Capacity tips appear only past level 3 and outside free mode, after the configured
		// delay.
		if(Main.Sington().GetUserData().nowlevel > 3 && !isFreeMod){
			DOVirtual.DelayedCall(timeToclearTrashStrDelay ,()=>{
				trashmasterCapacityTips.ShowTip(timeToClearTrashStr);
			});
		}
	}

	public bool GetNowCarFullCapacity(){
		return levelMissionInfo.trashmasterCurrentTrashWeightValue >= levelMissionInfo.trashmasterFullCapacityValue;
	}

	public void NotEnoughSpaceToColloceNextTrashcan(NotificationCenter.Notification note){
		// Acts only when the body is full: level 3 shows its own tip prefab, and later levels show
		// the delayed text tip.
		if(levelMissionInfo.trashmasterCurrentTrashWeightValue >= levelMissionInfo.trashmasterFullCapacityValue){
			if(Main.Sington().GetUserData().nowlevel == 3 && !isFreeMod){
				ShowTipLevel3_2();
			}else if(Main.Sington().GetUserData().nowlevel > 3 && !isFreeMod){
				DOVirtual.DelayedCall(notEnoughSpaceStrDelay ,()=>{
					trashmasterCapacityTips.ShowTip(notEnoughSpaceToColloceNextTrashcanStr);
				});
			}
		}
	}

	public void TrashmasterEmptyWarning(NotificationCenter.Notification note){
		// Skips only when this same message is already on the tip and still tweening, so the
		// running animation is not restarted.
		if(trashmasterCapacityTips.infoTextMesh.text != emptyTrashmasterCurrentTrashWeight ||
		   !trashmasterCapacityTips.IsTweening()){
			if(Main.Sington().GetUserData().nowlevel > 3 && !isFreeMod){
				DOVirtual.DelayedCall(emptyTrashmasterStrDelay ,()=>{
					trashmasterCapacityTips.ShowTip(emptyTrashmasterCurrentTrashWeight);
				});
			}
		}
	}
	
	
	public void ShowPause(){
		// Ignored while the car is not under player control, after a win, or when already paused.
		if(!userCar.canControl || hasWin || gameState == GameState.pause){
			return;
		}
		gameState = GameState.pause;
		TimeManager.scale = 0;
		uiCtrl.OpenPause();
	}

	public void HidePause(){
		gameState = GameState.runing;
		TimeManager.scale = 1;
		uiCtrl.ClosePause();
	}

	public int freeModeGetMoney;

	public void ChangeMusic(){
		MasterAudio.TriggerNextPlaylistClip();
	}

	/// <summary>
	/// Time scale is set back to 1 before leaving the scene, because pause, win and fail set it to
	/// 0.
	/// </summary>
	public void OnMenu(){
		TimeManager.scale = 1;
		Loading.LoadScene("Cover","Loading");
	}
	public void OnLevelSelect(){
		TimeManager.scale = 1;
		Loading.LoadScene("LevelSelect","Loading");
	}	
	public void OnReset(){
		TimeManager.scale = 1;
		Loading.LoadScene(Application.loadedLevelName,"Loading");
	}	
	public void OnNextLevel(){
		
		// When the next level has no data the player goes back to the cover scene; otherwise the
		// saved level is advanced and the garage opens.
		if(Main.IsNullOrEmpty<GameDataEditor.GDELevelData>(Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel+1))){
			Loading.LoadScene("Cover","Loading");
		}else{
			Main.Sington().GetUserData().nowlevel++;
			OnGarage();
		}
	}	
	public void OnGarage(){
		Loading.LoadScene("Garage","Loading");
	}	
	
	public int cashMoney = 200;

	/// <summary>
	/// Adds cashMoney both to the player's money and to the session total that OpenResultPanel
	/// later shows.
	/// </summary>
	public void GetCash(){
		Main.EarnMoney(cashMoney, true);	
		freeModeGetMoney += cashMoney;

		UITween.SetTweenShow("EatAnimation");
		UITween.ShowTween("EatAnimation");
	}
	
	public void OpenResultPanel(){
		UITween.HideTween("Pause");

		ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHeyzapAds);
		MasterAudio.PlaySound("LevelComplete");
		uiCtrl.OpenResult(freeModeGetMoney);
	}


	/// <summary>
	/// Concatenates the entries and puts a newline between them only when addNextLine is set, so
	/// ["A","B"] gives "A\nB" with no trailing newline.
	/// </summary>
	public string StringArrayMeessage(List<string> array, bool addNextLine){
		string returnValue = string.Empty;
		for (int i = 0; i < array.Count; i++) {
			returnValue += array[i];

			if(i != (array.Count - 1) && addNextLine){
				returnValue += "\n";
			}
		}
		return returnValue;
	}
}
