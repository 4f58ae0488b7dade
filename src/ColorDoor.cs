/*
 * Loops this object's material colour through half-intensity red, green and yellow, 0.3 seconds
 * each, with linear easing.
 */
using UnityEngine;
using DG.Tweening;

public class ColorDoor : MonoBehaviour {
    private Material mat;

	void Start () {

        mat = GetComponent<Renderer>().material;


        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(mat.DOColor(Color.red * 0.5f, 0.3f)).Append(mat.DOColor(Color.green * 0.5f, 0.3f)).Append(mat.DOColor(Color.yellow * 0.5f, 0.3f)).SetLoops(-1).SetEase(Ease.Linear);   
	}
}
