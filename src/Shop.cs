/*
 * A shop window. On open it hides the Button child of every Coins object. Outside the Garage scene
 * it shows its close button and coin display; in Garage it hides the RemoveAdButton, the settings
 * object, its own coins and its close button. Each object it hides is recorded in coinbutton, and
 * CloseWindow shows and clears them all.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shop : GameWindowInterface {

    public GameObject closeButton;
    public GameObject coins;
    public List<GameObject> coinbutton = new List<GameObject>();
	// Use this for initialization
	void Start () {
	
	}

    public void Back()
    {
        // Returns to ChangeScene.lastSceneName through the Loading scene.
        Loading.LoadScene(ChangeScene.lastSceneName, "Loading");
    }

    public void AddButton(GameObject obj)
    {
        coinbutton.Add(obj);
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        Coins[] coinss = FindObjectsOfType<Coins>();
        foreach (Coins item in coinss)
        {
            if (item)
            {
                Transform btn = item.transform.FindChild("Button");
                if (btn)
                {
                    btn.gameObject.SetActive(false);
                    AddButton(btn.gameObject);
                }
            }
        }

        if (Application.loadedLevelName != "Garage")
        {
            closeButton.SetActive(true);
            coins.SetActive(true);
          
        }
        else
        {
            RemoveAdButton ad = FindObjectOfType<RemoveAdButton>();
            ad.gameObject.SetActive(false);
            coinbutton.Add(ad.gameObject);
            coins.SetActive(false);
            TestWindow.test.settingobj.gameObject.SetActive(false);
            coinbutton.Add(TestWindow.test.settingobj.gameObject);
            closeButton.SetActive(false);
        }
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        // Drains from the front so each recorded object is shown once and the list is empty for
        // the next open.
        while (coinbutton.Count>0)
        {
            coinbutton[0].SetActive(true);
            coinbutton.RemoveAt(0);
        }
    }

    void OnBuy1()
    {
    }

    void OnBuy2()
    {
    }

    void OnBuy3()
    {
    }

    void OnBuy4()
    {
    }

    void OnBuy5()
    {
    }

    void OnBuy6()
    {
    }
}
