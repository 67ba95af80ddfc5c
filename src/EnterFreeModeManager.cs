/*
 * At Start, shows one group of objects and hides the other by the current mode: in free mode the
 * inFreeMode objects are enabled and the inNormalMode ones disabled, and the reverse otherwise.
 */
using UnityEngine;
using eeGames.Widget;
using DarkTonic.MasterAudio;

public class EnterFreeModeManager : MonoBehaviour {
	public GameObject[] inNormalMode;
	public GameObject[] inFreeMode;

	// Use this for initialization
	void Start () {
		if (ModeInfo.GetSington().IsInFreeMode()) {
			for (int i = 0; i < inNormalMode.Length; i++) {
				inNormalMode[i].SetActive(false);
			}
			for (int i = 0; i < inFreeMode.Length; i++) {
				inFreeMode[i].SetActive(true);
			}

		} else {
			for (int i = 0; i < inNormalMode.Length; i++) {
				inNormalMode[i].SetActive(true);
			}
			for (int i = 0; i < inFreeMode.Length; i++) {
				inFreeMode[i].SetActive(false);
			}

		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
