using UnityEngine;

public class TouchInputManager : MonoBehaviour 
{
	public Vector2 startPos;
	public Vector2 direction;
	public bool directionChosen;
	public float TouchTime = 0f;

	void Update () 
	{
		// Only the first touch is tracked.
		if (Input.touchCount > 0) 
		{
			Touch touch = Input.GetTouch (0);

			switch (touch.phase)
			{
				// Record initial touch position.
				case TouchPhase.Began:
					startPos = touch.position;
					direction = Vector2.zero;
					directionChosen = false;
					break;

				// Determine direction by comparing the current touch position with the initial one.

				case TouchPhase.Moved:
					// Offset from the start position in screen pixels.
					direction = touch.position - startPos;
					break;

				// Report that a direction has been chosen when the finger is lifted.
				case TouchPhase.Ended:
					// Stays true until the next touch begins.
					directionChosen = true;
					break;
			}
		}

		if (directionChosen) 
		{
			// Something that uses the chosen direction...
		}
	}
}
