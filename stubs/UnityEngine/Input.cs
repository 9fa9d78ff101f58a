// Stand-in for Unity's Input: there are no input devices headless, so no touch, no button and the
// pointer at the origin.
using System;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Ended
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}

		public static int touchCount
		{
			get { return 0; }
		}

		public static bool GetMouseButtonUp(int button)
		{
			return false;
		}

		public static Touch GetTouch(int index)
		{
			throw new ArgumentOutOfRangeException("index", "There is no touch headless (touchCount is 0).");
		}
	}
}
