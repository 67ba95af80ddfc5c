/*
 * Filters a GameObjectSelector's results by whether each result's object has a component with a
 * given type name. When expectComponent is true it keeps the objects that have it; otherwise it
 * keeps those that lack it. Reset points the selector at Transform, so every object under the
 * roots is a candidate.
 */
using UnityEngine;

using ExtensityMethodLibrary;

public class SelectorComponentCondition : SelectorCondition
{

    public bool expectComponent;
    public string targetComponentName = "Collider";

    public override void Reset()
    {
        base.Reset();
        targetSelector.targetTypeName = "Transform";

    }

    [ContextMenu("Cull Result")]
    public override void CullResult()
    {
        if (targetSelector == null)
        {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);

        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Transform targetTransform = targetSelector.results[i].transform;
			if (CheckComponentWithRequire(targetTransform, targetComponentName, expectComponent))
			{
				continue;
			}
            // After RemoveAt, the next item moves into slot i, so i-- makes the loop check that
            // slot again.
            targetSelector.results.RemoveAt(i);
            i--;

        }

    }

	public bool CheckComponentWithRequire(Transform target, string componentName, bool requireFlag)
	{
		// GetComponent(string) looks up the component by its type name on this object only.
		return ((requireFlag && target.GetComponent(componentName) != null) || (!requireFlag && target.GetComponent(componentName) == null));
	}
}
