/*
 * A paid lock over a group of level icons. SetState shows or hides the lock image and either locks
 * every icon in the group or lets each icon follow its own unlock flag. SetUnlockSuccess unlocks
 * the group and stores 1 in PlayerPrefs under the object's name, which LevelSelect reads at start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelIconAdditionLock : MonoBehaviour
{
    public List<LevelIcon> levels = new List<LevelIcon>();
    public int unlockMoney;
    public GameObject lockImage;
    public Text priceText;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetPrice(int _price)
    {
        unlockMoney = _price;
        if (priceText != null)
            priceText.text = unlockMoney.ToString();
    }

    public void SetState(bool lockFlag)
    {
        // SetActive is only called when the state differs.
        if (lockImage != null && lockImage.activeSelf != lockFlag)
            lockImage.SetActive(lockFlag);

        if (lockFlag)//if locked, the level mark should be also locked.
        {
            for (int i = 0; i < levels.Count; i++)
            {
                levels[i].SetAdditionLock();
            }
        }
        else
        {
            for (int i = 0; i < levels.Count; i++)
            {
                levels[i].SetAdditionUnlock();
            }
        }
    }

    public void SetPosition(LevelIcon left, LevelIcon right)
    {
        // Places the lock midway between two icons, e.g. x 0 and x 4 give x 2.
        transform.position = (left.transform.position + right.transform.position) / 2;
    }

    public void SetUnlockSuccess()
    {
        SetState(false);
        PlayerPrefs.SetInt(gameObject.name, 1);
    }
}
