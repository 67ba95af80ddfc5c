using UnityEngine;

/// <summary>
/// Selector filter that searches Renderers and keeps only Renderers in the results.
/// </summary>
public class SelectorRendererCondition : SelectorCondition
{
    public override void Reset()
    {
        base.Reset();
        targetSelector.targetTypeName = "Renderer";
    }

    public override void CullResult()
    {
        targetSelector.results.RemoveAll(result => !(result is Renderer));
    }
}
