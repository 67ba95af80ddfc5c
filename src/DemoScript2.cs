/*
 * MonoBehaviour whose Start and Update both do nothing.
 */
using UnityEngine;

public class DemoScript2 : MonoBehaviour {
    void Start()
    {

    }

    void Update()
    {
    }
}
