/*
 * Swaps materials on renderers picked out by the selector chain. Replace walks the results list
 * reached through selector.targetSelector. For each renderer, it replaces each entry of
 * oldMaterials with the newMaterials entry at the same index in a copy of the shared materials,
 * then assigns the copy back. Pairs are applied in list order, so a new material that also appears
 * later in oldMaterials is replaced again.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SelectorRendererCondition))]
public class MaterialReplace : MonoBehaviour
{
    public SelectorRendererCondition selector;

    public List<Material> oldMaterials = new List<Material>();
    public List<Material> newMaterials = new List<Material>();


    void Reset()
    {
        selector = gameObject.GetComponent<SelectorRendererCondition>();
    }


    void Start()
    {

    }


    void Update()
    {

    }

    [ContextMenu("Replace")]
    public void Replace()
    {
        List<Component> targetComponents = selector.targetSelector.results;


        for (int i = 0; i < targetComponents.Count; i++)
        {
            Renderer targetRenderer = targetComponents[i] as Renderer;

            // Unity returns a new array from sharedMaterials, so edits only take effect through
            // the assignment at the end.
            Material[] targetSharedMaterials = targetRenderer.sharedMaterials;

            // newMaterials needs at least as many entries as oldMaterials, because both lists are
            // read at index j.
            for (int j = 0; j < oldMaterials.Count; j++)
            {
                ReplaceMaterial(ref targetSharedMaterials, oldMaterials[j], newMaterials[j]);
            }

            targetRenderer.sharedMaterials = targetSharedMaterials;
        }
    }


    public void ReplaceMaterial(ref Material[] materials, Material oldMaterial, Material newMaterial)
    {
        for (int i = 0; i < materials.Length; i++)
        {
            // Every slot holding the old material is replaced, including repeats.
            if (materials[i] == oldMaterial)
            {
                materials[i] = newMaterial;
            }
        }
    }
}
