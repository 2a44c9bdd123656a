// Stand-in for Unity's Object (UnityEngine): names, Unity's null test, find, instantiate and destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		// Every live object, in creation order.
		internal static List<Object> all = new List<Object>();
		internal bool destroyed;
		string objectName = "";

		public Object()
		{
			all.Add(this);
		}

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			if (ReferenceEquals(x, null)) return ReferenceEquals(y, null) || y.destroyed;
			if (ReferenceEquals(y, null)) return x.destroyed;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal void Forget()
		{
			destroyed = true;
			all.Remove(this);
		}

		internal static bool IsActive(Object o)
		{
			if (o is GameObject g) return g.activeInHierarchy;
			if (o is Component c) return c.go != null && c.go.activeInHierarchy;
			return true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in all) if (type.IsInstanceOfType(o) && IsActive(o)) return o;
			return null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return all.FindAll(o => type.IsInstanceOfType(o) && IsActive(o)).ToArray();
		}

		public static Object[] FindSceneObjectsOfType(Type type) { return FindObjectsOfType(type); }

		// Destroy waits for the end of the frame, as Unity's does.
		public static void Destroy(Object obj)
		{
			if (obj) Player.doomed.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			// A Transform is skipped without a message, where Unity refuses to destroy it and logs
			// an error.
			if (!obj || obj is Transform) return;
			if (obj is GameObject g)
			{
				g.transform.parentT?.children.Remove(g.transform);
				g.transform.parentT = null;
				g.Kill();
			}
			else if (obj is Component c) c.Kill();
			else obj.Forget();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null)
			{
				// An object that is neither a GameObject nor a Component is copied field by field,
				// so its arrays and other references are shared with the original, whereas Unity
				// copies the serialised fields of, for example, a ScriptableObject anew.
				Object o = (Object)original.MemberwiseClone();
				all.Add(o);
				o.name = original.name + "(Clone)";
				return (T)o;
			}
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(src, null, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = src.transform.position;
			foreach (var pair in map)
				if (pair.Key is MonoBehaviour) CopyFields(pair.Key, pair.Value, typeof(MonoBehaviour), map);
			if (!Player.loading) copy.Refresh();
			return (T)map[original];
		}

		static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name, true);
			g.self = src.activeSelf;
			map[src] = g;
			Transform t = g.transform, s = src.transform;
			map[s] = t;
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			if (parent != null)
			{
				t.parentT = parent;
				parent.children.Add(t);
			}
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n;
				if (c is MonoBehaviour)
				{
					n = (Component)Activator.CreateInstance(c.GetType(), true);
					((Behaviour)n).enabled = ((Behaviour)c).enabled;
				}
				else
				{
					n = (Component)c.MemberwiseClone();
					all.Add(n);
					n.awoken = false;
					if (n is Behaviour b) b.live = false;
					n.Copied();
				}
				n.Attach(g);
				map[c] = n;
			}
			foreach (Transform child in s.children) Clone(child.go, t, map);
			return g;
		}

		// Copies what Unity serialises: public or [SerializeField] fields of serialisable types.
		static void CopyFields(object src, object dst, Type stop, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != stop && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Kept(f)) f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static bool Kept(FieldInfo f)
		{
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serialized(f.FieldType);
		}

		// As Unity's serialiser leaves a new component: no null strings, arrays, lists or serialisable objects.
		internal static void FillDefaults(object o, Type stop, int depth = 0)
		{
			for (Type t = o.GetType(); t != stop && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (!Kept(f) || ft.IsValueType || typeof(Object).IsAssignableFrom(ft) || f.GetValue(o) != null) continue;
					object v = ft == typeof(string) ? "" : ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : depth < 7 ? New(ft) : null;
					f.SetValue(o, v);
					if (v != null && !(v is string) && !(v is IEnumerable)) FillDefaults(v, typeof(object), depth + 1);
				}
		}

		static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null ? null : Activator.CreateInstance(t, true);
		}

		static bool Serialized(Type t)
		{
			// Every value type is kept here, where Unity keeps only primitives, enums, its own
			// struct types and structs marked [Serializable].
			if (t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			Type element = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
			// Unity keeps no nested arrays or lists.
			if (element != null) return (!t.IsArray || t.GetArrayRank() == 1) && (element == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(element)) && Serialized(element);
			if (t.IsGenericType) return false;
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
			if (v is Array a)
			{
				var b = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			object copy = New(v.GetType());
			if (copy == null) return v;
			if (v is IList list)
				foreach (object x in list) ((IList)copy).Add(Remap(x, map));
			else
				CopyFields(v, copy, typeof(object), map);
			return copy;
		}
	}
}
