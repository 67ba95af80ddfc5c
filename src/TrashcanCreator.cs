using UnityEngine;

/// <summary>
/// The root of a level prefab (Level/LevelN, Level/FreeMode): its start node, day or night, its
/// mission nodes and its bins.
/// </summary>
public class TrashcanCreator : MonoBehaviour
{
    public InitTrashmaterNode initNode;
    public bool isDayTime = true;

    /// <summary>
    /// The trash in the level: the sum of its bins' weights.
    /// </summary>
    public float TrashExitWeight
    {
        get
        {
            float weight = 0;
            TrashcanControl[] bins = gameObject.GetComponentsInChildren<TrashcanControl>();
            for (int i = 0; i < bins.Length; i++)
            {
                weight += bins[i].trashWeight;
            }
            return weight;
        }
    }

    /// <summary>
    /// The component of the prefab Level/Level{level} (not instantiated).
    /// </summary>
    public static TrashcanCreator LoadLevelTrashcanCreator(int level)
    {
        return Resources.Load<GameObject>("Level/Level" + level).GetComponent<TrashcanCreator>();
    }

    public bool GetIsDayTime()
    {
        return isDayTime;
    }

    public void LevelInit()
    {
        MissionNode[] nodes = gameObject.GetComponentsInChildren<MissionNode>();
        for (int i = 0; i < nodes.Length; i++)
        {
            nodes[i].MissionInit();
        }
    }

    /// <summary>
    /// Stops the level's chain before the level is destroyed: no node stays active or starts another.
    /// </summary>
    public void ClearMissionNodes()
    {
        MissionNode[] nodes = gameObject.GetComponentsInChildren<MissionNode>();
        for (int i = 0; i < nodes.Length; i++)
        {
            nodes[i].isActive = false;
            nodes[i].nextNodes.Clear();
        }
    }
}
