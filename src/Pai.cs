/*
 * Loops the object's own material color toward half white and back forever, and in the editor
 * draws a yellow sphere of radius 5 while the static show flag is set.
 */
using UnityEngine;
using DG.Tweening;

public class Pai : MonoBehaviour {

    public Material mat;

    static bool show = true;
	// Use this for initialization
	void Start () {
        // The material accessor gives this renderer its own material instance, so the tween
        // changes no other objects.
        mat = GetComponent<Renderer>().material;
        mat.DOColor(Color.white * 0.5f, 0.8f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    void OnDrawGizmos()
    {
        if (show)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(transform.position,5);
        }
       
    }
}
