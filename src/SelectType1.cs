using UnityEngine;

/// <summary>
/// Page swiper: slides this transform so that page nowPage (0 to maxPage - 1) is in view. Page p's
/// content sits pageDistance * p along X (moveX) or Y (moveY) from page 0.
/// </summary>
public class SelectType1 : MonoBehaviour
{
    public int nowPage;
    public int maxPage;
    public bool moveX = true;
    public bool moveY;
    public float pageDistance = 1000;
    public float speed = 10;
    private Vector3 startPosition;

    void Start()
    {
        startPosition = transform.localPosition;
    }

    void Update()
    {
        Vector3 direction = moveX ? Vector3.right : (moveY ? Vector3.up : Vector3.zero);
        Vector3 target = startPosition - direction * pageDistance * nowPage;
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, Mathf.Clamp01(speed * Time.unscaledDeltaTime));
    }
}
