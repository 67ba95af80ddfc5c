/*
 * The base for filters that act on a GameObjectSelector on the same object, which Reset finds.
 * CullResultWithResearch runs a fresh search and then CullResult, so filtering applies to current
 * results. CullResult does nothing here; subclasses override it.
 */
using UnityEngine;

[RequireComponent(typeof(GameObjectSelector))]
public class SelectorCondition : MonoBehaviour
{
    public GameObjectSelector targetSelector;

    public virtual void Reset()
    {
        targetSelector = gameObject.GetComponent<GameObjectSelector>();
    }

    [ContextMenu("Cull Result With Research")]
    public virtual void CullResultWithResearch()
    {
        targetSelector.SearchType();
        CullResult();
    }


    public virtual void CullResult()
    {

    }
}
