using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Local position of the truck's clamp frame for the cars named in carNames.
/// </summary>
[Serializable]
public class ClampFrameConfigure
{
    public List<string> carNames = new List<string>();
    public Vector3 targetPosition;
}
