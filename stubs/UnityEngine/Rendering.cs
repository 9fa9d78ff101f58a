// Stand-in for Unity's camera, physics and rendering types: they keep the values set on them and
// draw nothing. There are no colliders to hit headless, so Physics.Raycast never hits.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TransparencySortMode
	{
		Default,
		Orthographic
	}

	public struct Ray
	{
	}

	public struct RaycastHit
	{
		public Collider collider;

		public Transform transform
		{
			get { return collider != null ? collider.transform : null; }
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public Rect rect = new Rect { width = 1, height = 1 };
		public TransparencySortMode transparencySortMode;

		// The Camera on the active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				GameObject tagged = GameObject.FindGameObjectWithTag("MainCamera");
				return tagged != null ? tagged.GetComponent<Camera>() : null;
			}
		}

		public float aspect
		{
			get { return (float)Screen.width * rect.width / (Screen.height * rect.height); }
		}

		// Nothing is there to hit.
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray();
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public struct LayerMask
	{
		private static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		// Unity's built-in layers keep their numbers; any other name gets the next free number from 8,
		// the same for the whole run.
		public static int NameToLayer(string layerName)
		{
			int index = layers.IndexOf(layerName);
			if (index < 0)
			{
				layers.Add(layerName);
				index = layers.Count - 1;
			}
			return index;
		}
	}

	public class Texture : Object
	{
	}

	public class RenderTexture : Texture
	{
	}

	public class Material : Object
	{
		public void SetTexture(string name, Texture value)
		{
		}

		public void SetFloat(string name, float value)
		{
		}
	}

	public static class Graphics
	{
		// There is no renderer: nothing is copied.
		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
		}
	}

	public class Light : Behaviour
	{
		public Texture cookie;
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	public class Canvas : Behaviour
	{
	}

	public class CanvasGroup : Behaviour
	{
		private float m_Alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;

		public float alpha
		{
			get { return m_Alpha; }
			set { m_Alpha = Mathf.Clamp01(value); }
		}
	}
}
