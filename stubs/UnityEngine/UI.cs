// Stand-in for Unity's UI module (UnityEngine.UI): the components hold their state and raise their
// events; nothing is drawn and no pointer reaches them.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		// Sizes come from the art, and headless art has no size: nothing changes.
		public void SetNativeSize()
		{
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		private float m_FillAmount = 1f;

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : Selectable
	{
		private bool m_IsOn;
		private ToggleGroup m_Group;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		// Listeners hear only a real change; a toggle turned on turns the others of its group off.
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
					return;
				m_IsOn = value;
				if (value && m_Group != null)
					foreach (Toggle other in m_Group.toggles)
						if (other != this && other != null)
							other.isOn = false;
				onValueChanged.Invoke(value);
			}
		}

		public ToggleGroup group
		{
			set
			{
				m_Group = value;
				if (value != null)
					value.toggles.Add(this);
			}
		}
	}

	public class ToggleGroup : MonoBehaviour
	{
		internal System.Collections.Generic.List<Toggle> toggles = new System.Collections.Generic.List<Toggle>();
	}

	public class Slider : Selectable
	{
		private float m_Value;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		// Kept between 0 and 1; listeners hear only a real change.
		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp01(value);
				if (m_Value == v)
					return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class InputField : Selectable
	{
		public string text { get; set; } = "";
	}

	public class CanvasScaler : MonoBehaviour
	{
		public Vector2 referenceResolution = new Vector2(1280, 720);
	}
}
