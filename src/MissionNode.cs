using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A step of a level's mission chain. MissionInit puts it idle, MissionStart makes it active, and
/// MissionComplete ends it and starts every node of nextNodes, so the chain runs from the level's
/// start node to its end.
/// </summary>
public abstract class MissionNode : MonoBehaviour
{
    public List<MissionNode> nextNodes = new List<MissionNode>();
    public bool isActive;

    /// <summary>
    /// The node's extra settings, filled by GetExData through RegisterValue (for level export).
    /// </summary>
    public Dictionary<string, object> exData = new Dictionary<string, object>();

    public virtual void MissionInit()
    {
        isActive = false;
    }

    public virtual void MissionStart()
    {
        isActive = true;
    }

    public virtual void MissionComplete()
    {
        isActive = false;
        for (int i = 0; i < nextNodes.Count; i++)
        {
            nextNodes[i].MissionStart();
        }
    }

    public virtual void GetExData()
    {
        exData.Clear();
    }

    public void RegisterValue(object value, string name)
    {
        exData[name] = value;
    }
}
