/*
 * On Awake, swaps this object for a copy of replaceObj at the same x and z but y 0, with the same
 * rotation and parent, then destroys itself.
 */
using UnityEngine;
using ExtensityMethodLibrary;

public class Replace : MonoBehaviour {

    public GameObject replaceObj;
	void Awake () {
        ReplaceObject();
	}

    [ContextMenu("ReplaceObject")]
    public void ReplaceObject()
    {
        Debug.Log("xdcfds");
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        GameObject obj = Instantiate(replaceObj, transform.position, transform.rotation);
        obj.transform.parent = transform.parent;
        gameObject.DestroyObject();
    }
}
