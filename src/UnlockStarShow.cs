/*
 * Shows progress toward the star count that unlocks free mode, as a fill amount and texts, and
 * hides itself once free mode is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockStarShow : MonoBehaviour {
    public Image scheduleImage;
    public Text nowNum;
    public Text needNum;
	public Text starInfo;

	public string starInfoFormat = "{0}/{1}";

	public Vector2 minMaskPos;
	public Vector2 maskPos;
	// Use this for initialization
	void Start () {
        // The object is hidden here but CalculateStar still runs below, so nowNum must be assigned
        // in every case.
        if (ModeInfo.GetSington().UnlockFreeMode()) {
            gameObject.SetActive(false);
        }
        else if (ModeInfo.GetSington().NowStarNumber() >= Main.Sington().GetUserData().unlockStarsNumber) {
            ShowHintInfo.text = FreeModeHasUnlockTipString();
        }
        else {
            ShowHintInfo.text = FreeModeNeedStarTipString();
        }
        CalculateStar();
		
	}
	public Text ShowHintInfo;
	private static string FreeModeNeedStarTipString ()
	{
		return "Free Mode won't be unlocked until you get " + Main.Sington().GetUserData().unlockStarsNumber + " stars";
	}

	private static string FreeModeHasUnlockTipString ()
	{
		return "Free Mode has been unlocked.You can go main menu to play.";
	}
	public void ShowHint()
	{
		if (ModeInfo.GetSington ().NowStarNumber () >= Main.Sington().GetUserData().unlockStarsNumber) {
			// Same threshold test as Start, shown as a passing hint with 2f as its second
			// argument.
			FreeModHit.ShowHit (FreeModeHasUnlockTipString (), 2f);
		} else {
			FreeModHit.ShowHit (FreeModeNeedStarTipString (), 2f);
		}
	}
	void CalculateStar(){
		int starNumber = ModeInfo.GetSington ().NowStarNumber ();
		if (scheduleImage != null)
		{
			// Fill is stars over required, clamped: 15 of 30 gives 0.5, and 45 of 30 is held at 1.
			float length = Mathf.Clamp(starNumber / (float)Main.Sington().GetUserData().unlockStarsNumber, 0, 1);
			scheduleImage.fillAmount = length;
		}
		if (starInfo != null) {
			// With the default format, 15 of 30 shows 15/30; nowNum and needNum split the same
			// pair into 15/ and 30.
			starInfo.text = string.Format (starInfoFormat,starNumber,Main.Sington().GetUserData().unlockStarsNumber);
		}
        nowNum.text = starNumber + "/";
		if (needNum != null)
		{
			needNum.text = Main.Sington().GetUserData().unlockStarsNumber.ToString();
		}
    }
	// Update is called once per frame
	void Update () {
	
	}
}
