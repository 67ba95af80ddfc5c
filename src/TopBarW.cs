using UnityEngine;

/// <summary>
/// Garage top bar: the daily-bonus button and the first-purchase button.
/// </summary>
public class TopBarW : Widget
{
    public FirstPurchaseControl firstPurchase;

    public void OnDailyClick()
    {
        GameWindowInterface.OpenWindow(GameWindow.DailyBonus);
    }

    /// <summary>
    /// Opens the first-purchase panel with each offer's availability checked.
    /// </summary>
    public void OnFirstPuechaseClick()
    {
        firstPurchase.gameObject.SetActive(true);
        firstPurchase.CheckItems();
    }
}
