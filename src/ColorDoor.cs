/*
 * At start it takes the renderer's material and loops it endlessly through half-bright red, green
 * and yellow, 0.3 s per step with linear easing.
 */
using UnityEngine;

using DG.Tweening;

public class ColorDoor : MonoBehaviour {
    private Material mat;
	// Use this for initialization
	void Start () {
        mat = GetComponent<Renderer>().material;

        Sequence doorSequence = DOTween.Sequence();

        doorSequence.Append(mat.DOColor(Color.red *0.5f, 0.3f));
        doorSequence.Append(mat.DOColor(Color.green * 0.5f, 0.3f));
        doorSequence.Append(mat.DOColor(Color.yellow * 0.5f, 0.3f));
        doorSequence.SetLoops(-1).SetEase(Ease.Linear);

	}
	
}
