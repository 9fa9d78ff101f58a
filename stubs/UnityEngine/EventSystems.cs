// Stand-in for Unity's event system (UnityEngine.EventSystems): the handler interfaces and pointer
// data. There is no pointer headless, so no raycast finds anything.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler
	{
	}

	public interface IDragHandler
	{
	}

	public interface IBeginDragHandler
	{
	}

	public interface IEndDragHandler
	{
	}

	public class PointerEventData
	{
		public Vector2 position;

		public PointerEventData(EventSystem eventSystem)
		{
		}
	}

	public struct RaycastResult
	{
	}

	public class EventSystem : MonoBehaviour
	{
		// The first enabled EventSystem on an active object, or null when the scene has none.
		public static EventSystem current
		{
			get
			{
				foreach (Component c in Host.Components)
				{
					EventSystem e = c as EventSystem;
					if (e != null && e.m_on)
						return e;
				}
				return null;
			}
		}

		public void RaycastAll(PointerEventData eventDataCurrentPosition, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
		}
	}
}
