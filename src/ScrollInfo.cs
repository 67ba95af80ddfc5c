/*
 * Cycles through UITween info panels, showing one at a time for infoSingleDuration plus
 * infoTweenDuration seconds. It can loop a set number of passes before hiding the root by scaling
 * it to zero. Update advances the panel timer while scrolling. When idle with no delay pending, it
 * counts down a random interval drawn from randomShowScrollRandom and then starts again.
 * showDelayTimeLeft doubles as a state marker: -20 means no delay is pending, and a value above
 * -10 is a countdown to BeginScorll. With stateThereAnyway set, the component disables itself at
 * Start and leaves one random panel shown.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScrollInfo : MonoBehaviour {
    
    public RectTransform root;
    public RectTransform[] infosRoot;
    public UITween[] infoScrollTween;

    /// <summary>
    /// A value of -1 loops forever; any other value is the number of passes.
    /// </summary>
    public int loopInfoCount = -1;
    public int currentLoopInfoLeftCount = -1;

    public float infoSingleDuration = 2f;
    public float infoTweenDuration = 1;

    public int currentInfoIndex;

    public float nextInfoLeftTime;

    public float showDelayTimeLeft = -1f;

    public float currentPercentPosition;
    public float movePercentSpeed;

    public Vector3 positionLerpLow;
    public Vector3 positionLerpHeigth;

    public Vector3 tempTargetPosition;

    public bool isScroll;

    public Vector2 randomShowScrollRandom = new Vector2(4,6);
    public float randomShowScrollLeft;

    public bool stateThereAnyway;
	// Use this for initialization
	void Start () {
        showDelayTimeLeft = -20;
        HideAll();
        if (stateThereAnyway) {
            enabled = false;
            if (infoScrollTween.Length>0) {
                // Taking Range(0, Length*100) modulo Length gives an index from 0 to Length-1.
                infoScrollTween[UnityEngine.Random.Range(0, infoScrollTween.Length * 100) % infoScrollTween.Length].SetTarget();
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (isScroll)
        {
            nextInfoLeftTime -= Time.deltaTime;
            if (nextInfoLeftTime <= 0)
            {
                ShowNextInfo();

            }
        }
        else {
            // The random restart timer only runs while no delay is pending, that is, at the -20
            // marker.
            if (showDelayTimeLeft < -10) {
                if (randomShowScrollLeft <= 0)
                {
                    BeginScorll();
                }
                else {
                    randomShowScrollLeft -= Time.deltaTime;
                }
            }
        }

        // Because this is an else-if, the countdown decrements only on frames where it does not
        // fire, and -20 is never decremented.
        if (showDelayTimeLeft <= 0 &&showDelayTimeLeft > -10) {
            BeginScorll();
        }
        else if (showDelayTimeLeft > -20) {
            showDelayTimeLeft -= Time.deltaTime;
        }
    }



    public void BeginScorllWithDelay(float delayTime) {
        showDelayTimeLeft = delayTime;
        // This re-enables a component that Start disabled.
        enabled = true;
    }

    [ContextMenu("BeginScorll")]
    public void BeginScorll() {
        showDelayTimeLeft = -20;
        randomShowScrollLeft = UnityEngine.Random.Range(randomShowScrollRandom.x, randomShowScrollRandom.y);
        isScroll = true;
        currentLoopInfoLeftCount = loopInfoCount;
        HideAll();
        // Setting the index to -1 means ShowNextInfo moves to panel 0. ToggleInfo ignores -1, so
        // the hide call is harmless.
        currentInfoIndex = -1;
        ShowNextInfo();
        root.localScale = Vector3.one;
    }

    public void HideAll()
    {
        for (int i = 0; i < infoScrollTween.Length; i++)
        {
            ToggleInfo(i, false,false);
        }
    }

    public void ShowNextInfo()
    {
        nextInfoLeftTime = infoSingleDuration + infoTweenDuration;
        ToggleInfo(currentInfoIndex, false);

        // This is only reached on the call after the last pass, where the index was left equal to
        // Length.
        if (currentInfoIndex == infoScrollTween.Length) {
            EndScroll();
        }

        currentInfoIndex++;

        // For example, with 3 panels and loopInfoCount 1, panels 0 to 2 each show for their time.
        // Reaching 3 drops the count to 0, so there is one more tween-length wait and then
        // EndScroll.
        if (currentInfoIndex == infoScrollTween.Length) {
            if (loopInfoCount != -1) {
                currentLoopInfoLeftCount--;
            }

            if (loopInfoCount == -1 || currentLoopInfoLeftCount>0) {
                currentInfoIndex = currentInfoIndex % infoScrollTween.Length;
            } else {
                // The index stays at Length, so nothing is shown and only the hide tween's time
                // passes before the scroll ends.
                nextInfoLeftTime = infoTweenDuration;         
            }
        }

        ToggleInfo(currentInfoIndex,true);
    }


    public float ToggleInfo(int targetIndex, bool showFlag,bool withTween = true)
    {
        float time =0;
        // An index outside the array does nothing and returns 0.
        if (targetIndex<0 || targetIndex >infoScrollTween.Length -1)
        {
            return time;
        }


        if (showFlag)
        {
            if (withTween)
            {
                infoScrollTween[targetIndex].showTime = infoTweenDuration;
                infoScrollTween[targetIndex].Show();
                // The return value is the tween time plus its delay.
                time = infoScrollTween[targetIndex].showTime + infoScrollTween[targetIndex].showDelayTime;
            }
            else {
                infoScrollTween[targetIndex].SetShow();
            }
        }
        else
        {
            if (withTween)
            {
                infoScrollTween[targetIndex].hideTime = infoTweenDuration;
                infoScrollTween[targetIndex].Hide();
                time = infoScrollTween[targetIndex].hideTime + infoScrollTween[targetIndex].hideDelayTime;
            }
            else {
                infoScrollTween[targetIndex].SetHide();
            }

        }

        return time;
    }

    public void ResumeScroll() {
        isScroll = true;       
    }

    public void PauseScroll() {
        isScroll = false;     
    }

    public void EndScroll() {
        currentPercentPosition = 0;
        isScroll = false;
        root.localScale = Vector3.zero;
    }
}
