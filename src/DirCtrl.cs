/*
 * Flips the Dpad axis between multiplier 1, showing dButton, and -1, showing rButton; Start begins
 * in the multiplier 1 state.
 */
using UnityEngine;

public class DirCtrl : MonoBehaviour {

    public CnControls.DpadAxis button;
    public GameObject dButton;
    public GameObject rButton;
	// Use this for initialization
	void Start () {
        OnUp();
	}
	
    public void OnUp()
    {
        button.AxisMultiplier = 1;
        rButton.SetActive(false);
        dButton.SetActive(true);
    }

    public void OnDown()
    {
        rButton.SetActive(true);
        dButton.SetActive(false);
        button.AxisMultiplier = -1;
    }
}
