/*
 * Shows the player's lives as a row of image cells, with a countdown to the next life. Each frame,
 * FreshTime reads the saved playerLife count and SetPesent moves the number of enabled cells at
 * most one step toward it, so a change of several lives takes several frames to show. The timer
 * shows the PPAdder wait time while gamePP is below maxPP, and 00:00 otherwise. An OnBuy
 * notification creates the purchase canvas from Resources.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ExtensityMethodLibrary;

public class LifeSlider : MonoBehaviour {

    public Image[] cells;
    public Text timeText;

    private int oldLifeNumber;
    private Image nowCell;
    private bool changePesent=true;



    public void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnBuy");
        // Writes "playerLife" from the saved lives, so the cells show the lives the player has.
        PPAdder.GetSington().AddPlayerLife(0);
        // A player flagged by RealMoneyBuyPP asks PPAdder for 10 more lives every time this panel
        // starts.
        if (PlayerPrefs.GetInt("RealMoneyBuyPP")==1)
        {
            PPAdder.GetSington().AddPlayerLife(10);
        }
    }

    void Update()
    {
       FreshTime();
    }
    public void FreshTime()
    {
        SetPesent(PlayerPrefs.GetInt("playerLife"));
       if (Main.Sington().GetUserData().gamePP < Main.Sington().GetUserData().maxPP)
        {
            SetTime(timeText, PPAdder.GetSington().nowLifeWaitTime);
        }
        else 
        {
            timeText.text="00:00";
        }
    }

    public void OnBuy()
    {
        GameObject obj = (GameObject)Instantiate(Resources.Load("PPAddCanvas"));
    }
    public void SetPesent(int pecent)
    {
        // The enabled cells count as the lives currently shown; this count is rebuilt on every
        // call instead of being kept between frames.
        oldLifeNumber = 0;
            for (int i = 0; i < cells.Length; i++)
            {
               if (cells[i].enabled)
                    oldLifeNumber++;
            }
        if (oldLifeNumber < pecent)
        {
            AddLife(1);
        }
        else
        {
            if (oldLifeNumber > pecent)
            {
                AddLife(-1);
            }
        }
    }
    /// <summary>
    /// Add is expected to be 1 or -1, and any other value changes nothing. Adding enables the first
    /// disabled cell and scales it to full size over one second. Removing disables the last cell if
    /// it is on, and otherwise the cell just before the first disabled one. Every change posts
    /// CheckBuyState.
    /// </summary>
    public void AddLife(int Add)
    {
        for (int i = 0; i < cells.Length; i++)
        {
            if(Add==1)
                if (!cells[i].enabled)
                {    
                    cells[i].enabled = true;
					cells[i].transform.DOScale(new Vector3(1,1,1), 1);
					NotificationCenter.DefaultCenter.PostNotification(this,"CheckBuyState");
					break;
				}
            if (Add == -1)
            {
                if (cells[cells.Length - 1].enabled)
                {
                    cells[cells.Length - 1].transform.DOScale(new Vector3(0,0,0), 1);
                    cells[cells.Length - 1].enabled = false; 
                    NotificationCenter.DefaultCenter.PostNotification(this,"CheckBuyState");
                    break;
                }
                else 
                {
                    // For example, with cells 0 to 2 on out of 5, the first disabled cell is 3, so
                    // cell 2 is turned off.
                    if (!cells[i].enabled)
                    {
                        if (i - 1 >= 0)
                        {
                            cells[i-1].transform.DOScale(new Vector3(0, 0, 0), 1);
                            cells[i-1].enabled = false;
                            NotificationCenter.DefaultCenter.PostNotification(this,"CheckBuyState");
                            break;
                        }
                    } 
                }
              }
        }
    }
    /// <summary>
    /// Formats seconds as mm:ss below one hour and as hh:mm:ss from one hour up. For example, 125 s
    /// gives 02:05 and 3725 s gives 01:02:05. Fractions of a second are truncated.
    /// </summary>
    void SetTime(Text text, float time)
    {
        if (time < 3600)
        {
            int min = (int)(time / 60);
            int remainMin = (int)(time - min * 60);
            text.text = min.ToString("00") + ":" + remainMin.ToString("00");
 
        }
        else 
        {
            System.TimeSpan t = System.TimeSpan.FromSeconds(time);

             text.text = string.Format("{0:D2}:{1:D2}:{2:D2}", 
                                     t.Hours, 
                                     t.Minutes, 
                                     t.Seconds);
        }
      
    }
   
}
