/*
 * Plays a flip-book animation by showing one Transform of frames at a time at scale one and
 * shrinking the rest to scale zero. Update counts nextLeftTime down in scaled or unscaled time and
 * calls NextFrameState, which wraps the index and restarts the countdown at frameInterval.
 * GetFrames fills the list from framesParent's children.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FrameImageAnimation : MonoBehaviour {
    public bool ignoreTimeScale;
    public float frameInterval;
    public float nextLeftTime;
    public int currentStateIndex;
    public Transform framesParent;
    public List<Transform> frames = new List<Transform>();

	// Use this for initialization
	void Start () {
        // With no frames the component disables itself, since the modulo in NextFrameState would
        // throw on a count of zero.
        if(frames.Count < 1)
        {
            enabled = false;
            return;
        }
        // Starting at -1 makes the first NextFrameState show frame 0: (-1 + 1) % Count = 0.
        currentStateIndex = -1;
        NextFrameState();
	}
	
	// Update is called once per frame
	void Update () {
        if (ignoreTimeScale)
            nextLeftTime -= Time.unscaledDeltaTime;
        else
            nextLeftTime -= Time.deltaTime;
        // Overshoot is discarded because NextFrameState resets nextLeftTime to frameInterval, so
        // at most one frame advances per Update.
        if(nextLeftTime <= 0)
        {
            NextFrameState();
        }
	}

    [ContextMenu("NextFrameState")]
    public void NextFrameState()
    {
        //切换到下一帧
        SetFrameIndex((currentStateIndex + 1) % frames.Count);
        //重置剩余时间为帧间隔
        nextLeftTime = frameInterval;
    }

    public void SetFrameIndex(int targetIndex)
    {
        //记录目标图片序号
        currentStateIndex = targetIndex;
        for (int i = 0; i < frames.Count; i++)
        {
            //目标大小为Vector.Zero
            frames[i].localScale = Vector3.zero;
        }
        // An index outside the list, such as -1, leaves every frame hidden.
        if(targetIndex>=0 && targetIndex < frames.Count)
        //如果目标图片序号大于等于0，以及目标图片序号小于图片序号数组的个数
        {
            frames[targetIndex].localScale = Vector3.one;
            //目标帧大小为1
        }
    }

    //记录所有的子帧
    [ContextMenu("GetFrames")]
    public void GetFrames()
    {
        frames.Clear();
        for (int i = 0; i < framesParent.childCount; i++)
        {
            frames.Add(framesParent.GetChild(i));
        }
        // GetChild(i) already returns children in sibling order, so this sort keeps that order.
        frames.Sort((a, b) =>
        {
            return a.GetSiblingIndex() - b.GetSiblingIndex();
        });
    }
}
