using System;

using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;


/// <summary>
/// Editor-time tool that trims a hand-placed set of mission and final objects down to a random
/// subset and places the start point on one of the survivors.
/// </summary>
public class LevelCreator : MonoBehaviour {

    public List<GameObject> missionlist;
    public List<GameObject> finallist;
    public Transform startpoint;
    public int number=4;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    [ContextMenu("CreatLevel")]
    void CreartLevel()
    {
        List<GameObject> keptlist = new List<GameObject>();
        for (int i = 0; i < number; i++)
        {
            // Each pass keeps one random entry; number must not exceed the list size or a later
            // pass indexes an empty list.
            int keptIndex = UnityEngine.Random.Range(0, missionlist.Count);
            keptlist.Add(missionlist[keptIndex]);
            missionlist.RemoveAt(keptIndex);
        }

        int startIndex=UnityEngine.Random.Range(0,keptlist.Count);
        startpoint.position=keptlist[startIndex].transform.position;
        startpoint.rotation = keptlist[startIndex].transform.rotation;

        // Exactly one final object is removed from the list, so it is the one that survives the
        // destroy loop below.
        finallist.RemoveAt(UnityEngine.Random.Range(0, finallist.Count));

        // Raises the start point 2.5 units along its own up axis, after copying the rotation, so
        // the lift follows the chosen mission's orientation.
        startpoint.Translate(0, 2.5f, 0);
        // Objects still listed are the ones not picked, so they are destroyed; DestroyImmediate is
        // used because this runs from the context menu outside play mode.
        foreach (GameObject obj in missionlist)
        {
            DestroyImmediate(obj);
        }
        foreach (GameObject finalObj in finallist)
        {
            DestroyImmediate(finalObj);
        }
    }

}
