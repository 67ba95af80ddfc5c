using UnityEngine;

public class CameraRotation : MonoBehaviour {

    /// <summary>
    /// 相机围绕Y轴的旋转角度
    /// </summary>
    public float X;
    /// <summary>
    /// 相机围绕X轴的旋转角度
    /// </summary>
    public float Y;
    /// <summary>
    /// 相机阵型移动时的速度
    /// </summary>
    public float Speed = 0.2f;
    /// <summary>
    /// 相机围绕X轴,Y轴旋转最大值
    /// </summary>
    public float MaxY = 60.0f;
    public float MinY = -10.0f;

    void Start()
    {
        transform.rotation = Quaternion.Euler(0f, X, 0f) * Quaternion.Euler(Y, 0f, 0f);

    }
    void Update()
    {

    }

    /// <summary>
    /// 缩放,移动功能,多平台版。
    /// </summary>
    void OnGUI()
    {
        // 拖动鼠标,对相机进行旋转操作。
        if (Event.current.type == EventType.MouseDrag)
        {
            // Adding 360 before % keeps yaw in 0–360, because C# % keeps the sign. Example: (2 - 6
            // + 360) % 360 = 356.
            X = (X + Speed * Event.current.delta.x + 360) % 360;
            Y = Mathf.Clamp(Y + Speed * Event.current.delta.y, MinY, MaxY);
        }
        //scroll mouse wheel or two-finger scroll on trackpad
        if (Event.current.type == EventType.ScrollWheel)
        {
            // Each wheel unit scales by 0.99. A delta.y of 10 gives 0.99^-10, about 1.106 times
            // larger.
            transform.localScale = transform.localScale * Mathf.Pow(0.99f, -Event.current.delta.y);
        }
        // Yaw is applied about world Y and pitch about the local X, so the camera never rolls.
        transform.rotation = Quaternion.Euler(0f, X, 0f) * Quaternion.Euler(Y, 0f, 0f);


    }
}
