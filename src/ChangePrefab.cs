/*
 * Editor tool run from the context menu: for each GuideNodeReward in the scene it creates a copy
 * of prefab under this object with the same local position and rotation.
 */
using UnityEngine;

/// <summary>
/// 用来替换预制体
/// </summary>
public class ChangePrefab : MonoBehaviour {
	public GameObject prefab;
	GuideNodeReward[] lists;
	[ContextMenu("changePrefab")]
	public void changePrefab(){
		lists = GameObject.FindObjectsOfType<GuideNodeReward>();
		for (int i = 0; i < lists.Length; i++) {
			GameObject item = GameObject.Instantiate(prefab);
			item.transform.parent = this.transform;
			item.transform.localPosition = lists[i].transform.localPosition;
			item.transform.localRotation = lists[i].transform.localRotation;
		}
	}
}
