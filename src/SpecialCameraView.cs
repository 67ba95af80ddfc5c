using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The truck's named camera anchors.
/// </summary>
public class SpecialCameraView : MonoBehaviour
{
    public List<SpecialView> views = new List<SpecialView>();

    /// <summary>
    /// The anchor of that name, or null when the truck has none.
    /// </summary>
    public SpecialView SetSpecialView(string viewName)
    {
        for (int i = 0; i < views.Count; i++)
        {
            if (views[i].viewName == viewName)
            {
                return views[i];
            }
        }
        return null;
    }
}
