using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The follow camera: it stays behind and above target, by the distance and height of the view
/// chosen by name, easing there each frame (or at once through UpdateCamera(true)).
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    [Serializable]
    public class CameraView
    {
        public string name;
        public float distance = 10;
        public float height = 5;
    }

    public Transform target;
    public string cameraName;
    public List<CameraView> views = new List<CameraView>();
    public float damping = 3;

    CameraView currentView;

    /// <summary>
    /// Switches to the view of that name; false, and no change, when there is none.
    /// </summary>
    public bool ChangeCameraByName(string viewName)
    {
        for (int i = 0; i < views.Count; i++)
        {
            if (views[i].name == viewName)
            {
                currentView = views[i];
                cameraName = viewName;
                return true;
            }
        }
        return false;
    }

    public void UpdateCamera(bool immediate)
    {
        if (currentView == null)
        {
            ChangeCameraByName(views[0].name);
        }
        Vector3 wanted = target.position - target.forward * currentView.distance + Vector3.up * currentView.height;
        transform.position = immediate ? wanted : Vector3.Lerp(transform.position, wanted, Mathf.Clamp01(damping * Time.deltaTime));
        transform.LookAt(target, Vector3.up);
    }

    void LateUpdate()
    {
        UpdateCamera(false);
    }
}
