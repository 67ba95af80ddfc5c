/*
 * A mission step. After delayTime it moves its tip out from under this node, shows it and sets
 * TimeManager.scale to 0. One unscaled second later, a click completes the step, which hides the
 * tip, puts it back under this node and restores scale 1.
 */
using UnityEngine;
using DG.Tweening;
 
public class TipNode : MissionNode
{
	public float delayTime=1.0f;
	public bool readOver;
	public GameObject tip;
	
	public override void MissionInit ()
	{
		base.MissionInit ();
		tip.SetActive(false);
	}	
	public override void MissionStart ()
	{
		base.MissionStart ();
		Invoke("ShowTip",delayTime);
	}

	void ShowTip()
	{
		tip.transform.parent=transform.root.parent;
		tip.SetActive(true);
		TimeManager.scale=0.0f;
		DOVirtual.DelayedCall(1.0f,()=>{
			ReadOver();
		},true);
	}

	void ReadOver()
	{
		readOver=true;
	}

	void Update()
	{
		if(isActive&&readOver)
			if(Input.GetMouseButtonDown(0))
			{
				MissionComplete();
				readOver=false;
			}
	}
	public override void MissionComplete ()
	{
		tip.SetActive(false);
		tip.transform.parent=transform;
		TimeManager.scale=1.0f;
		base.MissionComplete ();
	}
}
