// Scene fill (not a Unity type): gives each unset public or [SerializeField] field of an engine type on the
// project's components under a root a blank object of that type, as a loaded scene would have them.
using System;
using System.Reflection;

namespace UnityEngine
{
	public static class SceneFill
	{
		public static void Fill(GameObject root)
		{
			foreach (Component c in root.GetComponentsInChildren<Component>(true))
			{
				if (c.GetType().Assembly == typeof(Object).Assembly) continue;
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
						if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !typeof(Object).IsAssignableFrom(f.FieldType)) continue;
						if (f.FieldType.Assembly != typeof(Object).Assembly || (Object)f.GetValue(c) != null) continue;
						f.SetValue(c, Make(f.FieldType, f.Name, c.transform));
					}
			}
		}

		static Object Make(Type type, string name, Transform parent)
		{
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(name, type == typeof(RectTransform) || parent is RectTransform);
				go.m_transform.SetParent(parent, false);
				if (type == typeof(GameObject)) return go;
				return go.AddComponent(type);
			}
			Object obj = (Object)Activator.CreateInstance(type);
			obj.name = name;
			return obj;
		}
	}
}
