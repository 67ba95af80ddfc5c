using UnityEngine;

/// <summary>
/// The free-mode reward counter: a Text with a TextChangeAnimation that counts up to each new total.
/// </summary>
public class UITextAddAnimation : MonoBehaviour
{
    private static UITextAddAnimation single;

    void Awake()
    {
        single = this;
    }

    public static void PlayAddAnim(int total)
    {
        single.GetComponent<TextChangeAnimation>().ChangeNum(total);
    }
}
