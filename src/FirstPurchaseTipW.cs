/// <summary>
/// Widget "FirstPuechaseTipPanel": the tip telling the player the first-purchase reward was given.
/// </summary>
public class FirstPurchaseTipW : Widget
{
    public UITween anim;

    public void PlayAnim()
    {
        anim.Show();
    }
}
