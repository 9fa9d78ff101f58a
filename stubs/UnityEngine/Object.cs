// Stand-in for UnityEngine.Object: name, null semantics of destroyed objects, Destroy, Instantiate, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal string m_name = "";
		[NonSerialized] internal bool m_destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null && (object)c.m_gameObject != null ? c.m_gameObject.m_name : m_name; }
			set { Component c = this as Component; if (c != null && (object)c.m_gameObject != null) c.m_gameObject.m_name = value; else m_name = value; }
		}

		// A destroyed object compares equal to null, as in the engine.
		static bool Same(Object a, Object b)
		{
			bool an = (object)a == null, bn = (object)b == null;
			if (an && bn) return true;
			if (bn) return a.m_destroyed;
			if (an) return b.m_destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator ==(Object a, Object b) { return Same(a, b); }
		public static bool operator !=(Object a, Object b) { return !Same(a, b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && m_destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return string.Format("{0} ({1})", name, GetType().FullName); }

		public static void Destroy(Object obj) { Host.DestroyLater(obj, 0); }
		public static void Destroy(Object obj, float t) { Host.DestroyLater(obj, t); }
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			// A Component target is ignored here, unlike Unity, which keeps that component's
			// GameObject. A child object marks its root here, while Unity only logs a warning for
			// a GameObject that is not a root.
			if ((object)go == null) return;
			Transform t = go.transform;
			while ((object)t.m_parent != null) t = t.m_parent;
			t.m_gameObject.m_dontDestroy = true;
		}

		// The components of type T on active objects of the scene.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			// Only components are searched here. Unity's FindObjectsOfType can also return other
			// loaded objects of the type, such as ScriptableObject instances.
			foreach (Component c in Host.Components)
				if (c is T && c.gameObject.activeInHierarchy)
					found.Add((T)(Object)c);
			return found.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone.Make(original, null, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone.Make(original, parent, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone.Make(original, null, true, position, rotation); }
	}

	// Instantiate: copies a GameObject's whole hierarchy. Field values are copied; references into the original's
	// hierarchy point at the copy's; lists, arrays and [Serializable] project classes are copied; other class values
	// (dictionaries, delegates...) keep the copy's own initial value.
	internal static class Clone
	{
		static readonly object Skip = new object();
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Make(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null || original.m_destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			// A Component passed to Instantiate fails this cast with InvalidCastException. Unity
			// instead clones that component's whole GameObject and returns the copied component.
			GameObject source = (GameObject)original;
			List<Component> pairs = new List<Component>();
			GameObject root = Tree(source, map, pairs);
			root.m_name = source.m_name + "(Clone)";
			for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map, 0);
			if ((object)parent != null)
			{
				root.m_transform.m_parent = parent;
				parent.children.Add(root.m_transform);
			}
			if (placed)
			{
				root.m_transform.position = position;
				root.m_transform.rotation = rotation;
			}
			Host.Refresh(root);
			return map[original];
		}

		static GameObject Tree(GameObject src, Dictionary<Object, Object> map, List<Component> pairs)
		{
			GameObject dst = new GameObject(src.m_name, src.m_transform is RectTransform);
			dst.m_active = src.m_active;
			dst.tag = src.tag;
			dst.layer = src.layer;
			map[src] = dst;
			foreach (Component c in src.components)
			{
				if (c.m_destroyed) continue;
				Component copy = c is Transform ? dst.m_transform : (Component)Activator.CreateInstance(c.GetType(), true);
				if (!(c is Transform)) dst.Attach(copy);
				Transform t = c as Transform;
				if (t != null)
				{
					copy.transform.m_localPosition = t.m_localPosition;
					copy.transform.m_localRotation = t.m_localRotation;
					copy.transform.m_localScale = t.m_localScale;
				}
				Behaviour b = c as Behaviour;
				if (b != null) ((Behaviour)copy).m_enabled = b.m_enabled;
				map[c] = copy;
				pairs.Add(c);
				pairs.Add(copy);
			}
			foreach (Transform child in src.m_transform.children)
			{
				if (child.m_gameObject.m_destroyed) continue;
				GameObject c = Tree(child.m_gameObject, map, pairs);
				c.m_transform.m_parent = dst.m_transform;
				dst.m_transform.children.Add(c.m_transform);
			}
			return dst;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					// Private fields without SerializeField are copied too, unlike Unity, whose
					// Instantiate carries over only serialized fields (public or marked
					// [SerializeField]).
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					object v = Value(f.GetValue(src), f.FieldType, map, depth);
					if (v != Skip) f.SetValue(dst, v);
				}
		}

		static object Value(object v, Type declared, Dictionary<Object, Object> map, int depth)
		{
			Type t = v == null ? declared : v.GetType();
			if (t.IsValueType || t == typeof(string)) return v;
			if (typeof(Object).IsAssignableFrom(t))
			{
				Object copy;
				return v != null && map.TryGetValue((Object)v, out copy) ? copy : v;
			}
			if (depth > 8 || typeof(Delegate).IsAssignableFrom(t)) return Skip;
			Type element = t.IsArray && t.GetArrayRank() == 1 ? t.GetElementType()
				: t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
			if (element != null)
			{
				if (v == null) return null;
				IList from = (IList)v;
				IList to = t.IsArray ? (IList)Array.CreateInstance(element, from.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < from.Count; i++)
				{
					object e = Value(from[i], element, map, depth + 1);
					if (e == Skip) return Skip;
					if (t.IsArray) to[i] = e; else to.Add(e);
				}
				return to;
			}
			if (!t.IsClass || t.IsAbstract || !t.IsDefined(typeof(SerializableAttribute), false) || (t.Namespace ?? "").StartsWith("System")) return Skip;
			if (v == null) return null;
			object c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, c, map, depth + 1);
			return c;
		}
	}
}
