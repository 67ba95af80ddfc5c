using System;
using UnityEngine;

/// <summary>
/// A named camera anchor on the truck; the camera is parented to targetTransform.
/// </summary>
[Serializable]
public class SpecialView
{
    public string viewName;
    public Transform targetTransform;
}
