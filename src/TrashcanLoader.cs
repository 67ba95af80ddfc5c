using UnityEngine;

/// <summary>
/// Knows the current level's bins: GetMaximunTrashWeight gives the heaviest bin not yet emptied.
/// </summary>
public class TrashcanLoader : MonoBehaviour
{
    public float GetMaximunTrashWeight()
    {
        float weight = 0;
        TrashcanControl[] bins = CarParkGameRule.single.levelTrashcanCreator.gameObject.GetComponentsInChildren<TrashcanControl>();
        for (int i = 0; i < bins.Length; i++)
        {
            if (!bins[i].HasClear && bins[i].trashWeight > weight)
            {
                weight = bins[i].trashWeight;
            }
        }
        return weight;
    }
}
