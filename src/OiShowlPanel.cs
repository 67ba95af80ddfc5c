/*
 * Shows the fuel gauge in free mode. Each frame it reads from OilAdder the percentage text, the
 * fill image, the time until the next refill, the paid-fuel flag and a low-fuel warning sound.
 * Outside free mode the panel is scaled to zero and never updates. In the ingame scene it also
 * switches OilAdder fuel use on while the vertical input is positive. Once the permanent fuel
 * purchase exists, the gauge is fixed at full with an infinity sign and updating stops.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ExtensityMethodLibrary;

public class OiShowlPanel : MonoBehaviour {

    public Text pesentText;
    public Image pesentImage;
    public Text remainText;
    public Image realMoneyBuy_OilFlag;
    public GameObject button;
    public AudioSource warming;
    public float warmingFloat;
    private bool isFree;
    private bool isGameing;
    private bool useOil;

    void Start()
    {
        isFree=ModeInfo.GetSington().IsInFreeMode();
        // isFree also acts as the update switch. Clearing it, here or in Update, stops every later
        // refresh, including fuel use driven by input.
        if (isFree)
        {
            if (OilAddCanvas.isForEverOil())
            {
                isFree = false;
                button.SetActive(false);
                pesentText.text = "∞";
                realMoneyBuy_OilFlag.enabled = false;
                pesentImage.fillAmount = 1;
            }
            NotificationCenter.DefaultCenter.AddObserver(this, "OnBuyOil");
            if (Application.loadedLevelName == "ingame")
                useOil = true;
        }
        else
        {
            transform.localScale = Vector3.zero;
        }
    }

    void Update() 
    {
        if (!isFree)
            return;
        FreshData();
        if (OilAddCanvas.isForEverOil())
        {
            isFree = false;
            button.SetActive(false);
            pesentText.text = "∞";
            pesentImage.fillAmount = 1;
            realMoneyBuy_OilFlag.enabled = false;
        }
        if (useOil)
        {
            FreashReduce();
        }
    }

    void FreashReduce()
    {
        float vertical = CnControls.CnInputManager.GetAxis("Vertical");
        if (vertical > 0)
        {
            OilAdder.GetSington().decreaseOil = true;
        }
        else 
        {
            OilAdder.GetSington().decreaseOil = false;
        }
    }
    public void FreshData()
    {
        float time=OilAdder.GetSington().remainAddoilTime;
        OilAdder.GetSington().SetTime(remainText,time);
        pesentText.text=Mathf.RoundToInt(OilAdder.GetSington().OilPesent())+"%";
        // OilPesent returns a percentage, so dividing by 100 gives the 0 to 1 fill amount; for
        // example, 45 gives 0.45.
        pesentImage.fillAmount=OilAdder.GetSington().OilPesent()/100;
        if (realMoneyBuy_OilFlag)
        {
			realMoneyBuy_OilFlag.enabled = PlayerPrefs.GetInt(OilAdder.GetSington().realMoneyBuy_Oil)==1?true:false;
        }
        if (warming!=null)
        {
            // warmingFloat is a percentage threshold compared with OilPesent, and the warning
            // sound is enabled only below it.
            if (OilAdder.GetSington().OilPesent() < warmingFloat)
            {
                warming.enabled=true;
            }
            else 
            {
                warming.enabled=false;
            }
        }
    }


    public void OnBuyOil()
    {
        GameObject obj = (GameObject)Instantiate(Resources.Load("OilAddCanvas"));
    }
}
