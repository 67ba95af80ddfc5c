using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using System;
[RequireComponent(typeof(Text))]
public class TextChangeAnimation : MonoBehaviour {

	private Text text;
	public float changeTime = 1f;//改变总时间
	public float speed = 1f;
	public bool isSpeedIncrease = false;
	public bool ignoreTimeScale = true;
	public Action EndEvent;
	public string soundName = String.Empty;
	public bool isStartChange = false;
	private int targetNum = 0;//目标数字
	private int currentNum = 0;//当前数字
	private int startNum = 0;//开始数字
	private bool upChange = false;
	private bool downChange = false;
	private float addNum =0;

	private string prefix;

	private bool isEnd = false;
	//记录初始时间	
	private float nowTime = 0f;

	float GetTargetNum(){
		return targetNum - startNum;
	}

	public void ChangeNum(string prefix,int num , Action eve = null, bool isspeed = false, float time = -1){
		this.prefix = prefix;
		ChangeNum(num,eve,isspeed,time);
	}

    public void ChangeNum(int num, Action eve = null, bool isspeed = false, float time = -1) {
		// currentNum is 0 when idle, so the start value is read back from the text, which must
		// parse as a plain integer after the prefix.
		if (currentNum == 0) {
			currentNum = GetNume();
		}
		// An unchanged value returns at once, and EndEvent does not fire.
		if (currentNum == num) {
			return;
		}
		if (eve != null && EndEvent != eve) {
			EndEvent += eve;
		}
		if (currentNum< num) {
			upChange = true;
		}
		else {
			downChange = true;
		}
        // The clock restarts on every call, so retargeting mid-run restarts the elapsed fraction.
        if (ignoreTimeScale) {
            nowTime = Time.unscaledTime;
        }
        else {
            nowTime = Time.time;
        }

        // While running, the count goes on from the shown number to the new target. Duration and
        // sound stay as they were.
        if (isStartChange) {//如果已经开始改变 只改变最后目标数字
			startNum = currentNum;
			targetNum = num;
			return;
		}

		if(time >0 ){
			changeTime = time;
		}
		if (soundName != String.Empty) {
			MasterAudio.PlaySound (soundName);
		}

        startNum = currentNum;
        targetNum = num;
        isStartChange = true;
	}

	/// <summary>
	/// Returns to idle so the next ChangeNum reads the text again, then fires EndEvent once; an
	/// EndEvent that starts another count keeps it.
	/// </summary>
	void ResetData(){
		Action endEvent = EndEvent;
		EndEvent = null;
		addNum = 0;
		currentNum = 0;
		prefix = string.Empty;
		isEnd = false;
		upChange = false;
		downChange = false;
		isStartChange = false;
		if (soundName != String.Empty) {
			MasterAudio.StopAllOfSound (soundName);
		}
		if (endEvent != null) {
			endEvent ();
		}
	}

	public int GetNume(){
		if (text == null) {
			text = GetComponent<Text>();
		}
		if (!string.IsNullOrEmpty(prefix) && text.text.StartsWith(prefix)) {
			return int.Parse (text.text.Substring(prefix.Length));
		}
		return int.Parse (text.text);
	}
	
	void Start(){
		text = GetComponent<Text>();
	}
	[ContextMenu("测试转换")]
	void TestChange(){
		ChangeNum(1000);
	}
	void Update () {
		if (!isStartChange) {
					return;
				}
		if (!isSpeedIncrease) {//平滑化的数字变化
			TimerChange();
		} else {//速度式数字变化
			SpeedChange ();
		}


	}

    void SpeedChange ()
	{
		if (upChange) {//数值变大
			// addNum accumulates, so steps grow each frame. At speed 60 and 60 fps the steps are
			// 1, 2, 3 and so on.
			currentNum += (int)GetAddNum ();
			text.text = prefix + currentNum;
			if (currentNum >= targetNum) {
				text.text = prefix + targetNum;
				ResetData ();
			}
		} else if (downChange) {//数值变小
			currentNum -=  (int)GetAddNum ();
			text.text = prefix + currentNum;
			if (currentNum <= targetNum) {
				text.text = prefix + targetNum;
				ResetData ();
			}
		}
	}

    void TimerChange ()
	{
		float progress = GetAddNum ();
		// Example: start 100, target 300, 0.5 s into 1 s gives 100 + 200 * 0.5 = 200.
		currentNum = startNum + (int)(GetTargetNum () * progress);
		// Snaps exactly to the target at the end, since the int cast truncates.
		if (progress >=1 ) {
			currentNum = targetNum;
            isEnd = true;
		}
		
		
			text.text = prefix + currentNum;
		if(isEnd){
			ResetData ();
		}
		
	}

	float GetAddNum(){
		if (!isSpeedIncrease) {
			if (ignoreTimeScale) {
				return (Time.unscaledTime - nowTime) / changeTime;
			}
			else {
				return (Time.time - nowTime) / changeTime;
			}
		}
		else {
			if (ignoreTimeScale) {
				addNum += speed * Time.unscaledDeltaTime;
			}
			else {
				addNum += speed * Time.deltaTime;
			}
			return addNum;
		}
	}
}
