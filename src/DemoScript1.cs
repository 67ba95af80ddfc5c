/*
 * Calls the string-keyed ExtensityMethodLibrary lookups with targetTypeName and includeInactive,
 * storing one result in current and a list in list, on Start or from the context menu.
 */
using UnityEngine;
using ExtensityMethodLibrary;

public class DemoScript1 : MonoBehaviour {
    public bool includeInactive;
    public string targetTypeName;
    public Component current;
    public System.Collections.Generic.List<Component> list = new System.Collections.Generic.List<Component>();

    void Start()
    {
        GetComponentList();
    }

    [ContextMenu("GetComponentList")]
    public void GetComponentList()
    {
        current = this.gameObject.GetComponentInChildren(targetTypeName, includeInactive);
        list = this.gameObject.GetComponentsInChildren(targetTypeName, includeInactive);
    }

    void Update()
    {
    }
}
