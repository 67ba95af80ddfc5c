/*
 * A tip popup that freezes time on Start. After one second a click destroys it, restores scale 1
 * and instantiates nextTip from Resources when it is set.
 */
using UnityEngine;
using DG.Tweening;

public class Tip : MonoBehaviour {

    public bool readOver = false;
    public string nextTip = string.Empty;
	// Use this for initialization
	void Start () {
        // The true argument lets DOTween run the one-second delay independently of Unity's time
        // scale.
        DOVirtual.DelayedCall(1, ReadOver, true);
        TimeManager.scale = 0;
	}

    void ReadOver()
    {
        readOver = true;
    }

	// Update is called once per frame
	void Update () {
        // Clicks during the first second are ignored.
        if (readOver && Input.GetMouseButtonDown(0))
        {
            Destroy(gameObject);
            TimeManager.scale = 1;
            if (nextTip != string.Empty)
            {
                Instantiate(Resources.Load(nextTip));
            }
        }
	}
}
