/*
 * Shows one of two tutorial arrows and, every frame until EndTutorial, stretches and turns this
 * object toward a target Transform. StartTutorial picks the arrow and starts the DrawArrow loop,
 * and EndTutorial stops it and hides both arrows.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 동물 선정 튜토리얼.
/// </summary>
public class AnimalEventTutorial : MonoBehaviour {

    public GameObject toturialArrow_normal;
    public GameObject toturialArrow_inverse;
    GameObject toturialArrow; 

    IEnumerator DrawArrowCoroutine;


	// Use this for initialization
	void Awake () {
        toturialArrow_normal.SetActive(false);
        toturialArrow_inverse.SetActive(false);
    }

    public void StartTutorial(Transform destTransform, bool inverse)
    {
        if (inverse)
        {
            toturialArrow = toturialArrow_inverse;
        }
        else
        {
            toturialArrow = toturialArrow_normal;
        }

        DrawArrowCoroutine = DrawArrow(destTransform);

        StartCoroutine(DrawArrowCoroutine);
    }

    /// <summary>
    /// The z scale equals the world distance, so a target 4 units away gives a scale of (1, 1, 4).
    /// LookAt then aims the stretched z axis at the target, and repeating this each frame follows a
    /// moving target.
    /// </summary>
    IEnumerator DrawArrow(Transform destTransform)
    {
        toturialArrow.SetActive(true);


        while (true)
        {
            float dist = Vector3.Distance(transform.position, destTransform.position);
            transform.localScale = new Vector3(1, 1, dist);
            transform.LookAt(destTransform.position);

            yield return null;
        }
    }

    public void EndTutorial()
    {
        // StopAllCoroutines ends the endless DrawArrow loop. Both arrows are hidden because either
        // one may be the active one.
        StopAllCoroutines();
        toturialArrow_normal.SetActive(false);
        toturialArrow_inverse.SetActive(false);
    }


}
