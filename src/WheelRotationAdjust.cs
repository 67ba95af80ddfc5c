using UnityEngine;

/// <summary>
/// Spins a wheel about its local x axis to match a scripted move of distance over time (negative
/// backward); AdjustRotation(0) stops it.
/// </summary>
public class WheelRotationAdjust : MonoBehaviour
{
    public float radius = 0.5f;
    public float spinSpeed;

    public void AdjustRotation(float distance, float time = 0)
    {
        spinSpeed = time > 0 ? distance / time / radius * Mathf.Rad2Deg : 0;
    }

    void Update()
    {
        if (spinSpeed != 0)
        {
            transform.localRotation = transform.localRotation * Quaternion.Euler(spinSpeed * Time.deltaTime, 0, 0);
        }
    }
}
