/*
 * Keeps a set of active task points drawn at random from a pool. startRandomPoint activates
 * totalPoints of them, and removePoint returns a finished point and from time to time activates
 * changePointsNumber more.
 */
using UnityEngine;
using System.Collections.Generic;

public class FreeModeRandomPoint : MonoBehaviour {
	public List<GameObject> points;
	public List<GameObject> usingPoins;
	public int num;
	public Transform startPoint;
	[Header("一次出现的任务点")]
	public int totalPoints = 10;
	[Header("每过n个任务点后生成n个任务点")]
	public int changePointsNumber = 3;

	void Start () {
		startRandomPoint();
	}

	public void startRandomPoint(){
		for (int i = 0; i < totalPoints; i++) {
			int n = Random.Range(0,points.Count);
			usingPoins.Add(points[n]);
			points.RemoveAt(n);
			usingPoins[usingPoins.Count - 1].SetActive(true);
		}
	}

	public void reverseRandomPoint(){
		for (int i = 0; i < changePointsNumber; i++) {
			int n = Random.Range(0,points.Count);
			usingPoins.Add(points[n]);
			points.RemoveAt(n);
			usingPoins[usingPoins.Count - 1].SetActive(true);
		}
	}

	public void removePoint(GameObject obj){
		// New points are drawn before obj goes back to the pool, so obj can't be redrawn in the
		// same call. With 3, this first fires on the fourth removal and then on every third.
		if (num >= changePointsNumber){
			reverseRandomPoint();
			num = 0;
		}
		points.Add(obj);
		usingPoins.Remove(obj);
		obj.SetActive(false);
		obj.transform.GetComponent<GuideNodeReward>().doOnce = true;
		num++;
	}
}
