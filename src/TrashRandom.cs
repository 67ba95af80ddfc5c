using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The trash shown in the truck's container: one of trashTypes (child objects) is shown, and all
/// are hidden again by DestoryTrash.
/// </summary>
public class TrashRandom : MonoBehaviour
{
    public List<GameObject> trashTypes = new List<GameObject>();

    public void SetTrashType(int index)
    {
        for (int i = 0; i < trashTypes.Count; i++)
        {
            trashTypes[i].SetActive(i == index);
        }
    }

    public void DestoryTrash()
    {
        SetTrashType(-1);
    }
}
