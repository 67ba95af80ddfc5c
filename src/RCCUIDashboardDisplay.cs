using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Enables dashboard display.
/// </summary>
[RequireComponent(typeof(RCCDashboardInputs))]
public class RCCUIDashboardDisplay : MonoBehaviour {

    RCCDashboardInputs inputs;
    public Text RPMLabel;
    public Text KMHLabel;
    public Text GearLabel;

    // Use this for initialization
    void Start () {

        inputs = GetComponent<RCCDashboardInputs>();

    }

    // Update is called once per frame
    void Update () {

        // Converting nativeinputs into UI elements.
        RPMLabel.text = inputs.RPM.ToString("0");
        KMHLabel.text = inputs.KMH.ToString("0");
        // Gear 0 shows "1" and gear 2 shows "3". Any negative gear shows "R".
        GearLabel.text = inputs.Gear >= 0 ? (inputs.Gear + 1).ToString("0") : "R";

	}
}
