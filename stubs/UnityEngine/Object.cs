// Stand-in for the Unity engine's object model (UnityEngine.Object): live objects that compare
// equal to null once destroyed, Destroy at the end of the frame, Instantiate that clones a whole
// hierarchy, and the Find family. Not Unity's code: written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		readonly int id = nextId++;
		string m_Name = "";
		internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }


		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return id; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj, float t = 0f)
		{
			if (IsNull(obj)) return;
			Host.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			if (obj is GameObject go) go.DestroyNow();
			else if (obj is Component c) c.DestroyComponent();
			else obj.m_Destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Marks the root of the hierarchy persistent even when target is a child, where Unity
			// works only on root objects and warns for a child.
			if (go) go.transform.root.gameObject.m_Persistent = true;
		}

		/// <summary>
		/// A null original reaches MemberwiseClone and throws a NullReferenceException here, where
		/// Unity throws an ArgumentException for a null object to instantiate.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return go.Clone();
			if (original is Component c)
			{
				GameObject clone = c.gameObject.Clone();
				return clone.componentMap[c];
			}
			Object copy = (Object)original.MemberwiseClone();
			copy.m_Name = original.name + "(Clone)";
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null) return Instantiate(original);
			GameObject clone = go.Clone(position, rotation);
			return original is Component c ? clone.componentMap[c] : clone;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.Scene())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		// Copies what Unity serializes: public fields and [SerializeField] ones of the game's types,
		// every field of the stand-in types; references into the cloned hierarchy point at the clone.
		internal static void CopyFields(object from, object to, Func<object, object> remap)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool stub = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(HostOnlyAttribute))) continue;
					if (!stub && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					if (!stub && (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>))) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), remap));
				}
			}
		}

		static object CopyValue(object v, Func<object, object> remap)
		{
			if (v == null) return null;
			if (v is Object) return remap(v);
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), remap), i);
				return copy;
			}
			if (v is IList list && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in list) copy.Add(CopyValue(item, remap));
				return copy;
			}
			if (t.IsValueType && t.Namespace != "UnityEngine")
			{
				object copy = Activator.CreateInstance(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, CopyValue(f.GetValue(v), remap));
				return copy;
			}
			// Other class instances are shared with the clone here, where Unity gives the copy its
			// own instance of a [Serializable] class field.
			return v;
		}
	}

	/// <summary>Engine bookkeeping that Instantiate does not copy.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	internal class HostOnlyAttribute : Attribute { }
}
