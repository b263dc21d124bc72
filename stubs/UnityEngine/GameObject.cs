// Stand-in for the Unity engine's GameObject: components, active state with Awake/OnEnable/OnDisable
// as the engine sends them, tags and layers, Find, SendMessage and hierarchy cloning.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Dictionary<Component, Component> componentMap;
		readonly Transform m_Transform;
		bool m_Active = true;
		internal bool m_Persistent;
		internal bool m_Prefab;

		/// <summary>
		/// A plain field takes any string, where Unity's tag setter throws for a tag not defined in
		/// its tag list.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is kept here, where Unity rejects a layer outside 0 to 31 with an error.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			components.Add(m_Transform);
			Host.Register(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!m_Active || m_Destroyed) return false;
				Transform p = m_Transform.parent;
				return p == null ? !m_Prefab : p.gameObject.activeInHierarchy;
			}
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			var before = Host.ActiveStates(this);
			m_Active = value;
			Host.ApplyActiveChanges(before);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type) == null) AddComponent(req.m_Type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			components.Add(c);
			if (c is Behaviour b) Host.Added(b);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(this, found, includeInactive);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
		{
			if (!includeInactive && !go.m_Active) return;
			found.AddRange(go.components.OfType<T>());
			foreach (Transform child in go.transform.m_Children) Collect(child.gameObject, found, includeInactive);
		}

		/// <summary>
		/// Walks up through inactive objects too, where Unity's GetComponentInParent without an
		/// includeInactive flag returns only components on active objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.m_Destroyed) Host.Send(mb, methodName, value);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] path = name.Trim('/').Split('/');
				foreach (GameObject root in Host.Scene().Where(g => g.transform.parent == null && g.m_Active))
				{
					if (root.name != path[0]) continue;
					Transform t = root.transform.Find(string.Join("/", path.Skip(1)));
					if (path.Length == 1) return root;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Host.Scene().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }


		/// <summary>
		/// A tag that is not defined gives an empty array here, where Unity throws a
		/// UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.Scene().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		internal void DestroyNow()
		{
			if (m_Destroyed) return;
			foreach (Transform child in transform.m_Children.ToArray()) child.gameObject.DestroyNow();
			foreach (Component c in components.ToArray()) if (!(c is Transform)) c.DestroyComponent();
			transform.m_Parent?.m_Children.Remove(transform);
			transform.m_Parent = null;
			m_Destroyed = true;
			transform.m_Destroyed = true;
			Host.Unregister(this);
		}

		internal GameObject Clone() { return Clone(transform.position, transform.rotation); }

		// Builds the copy under a prefab root, so that every field is in place before Awake and
		// OnEnable run on it.
		internal GameObject Clone(Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone = CloneTree(this, map);
			clone.m_Prefab = true;
			clone.name = name + "(Clone)";
			Func<object, object> remap = o => map.TryGetValue(o, out object c) ? c : o;
			foreach (var pair in map)
				if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, remap);
			clone.componentMap = map.Where(p => p.Key is Component).ToDictionary(p => (Component)p.Key, p => (Component)p.Value);
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			clone.transform.localScale = transform.localScale;
			var before = Host.ActiveStates(clone);
			clone.m_Prefab = false;
			Host.ApplyActiveChanges(before);
			return clone;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name) { tag = src.tag, layer = src.layer, m_Active = src.m_Active, m_Prefab = true };
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				go.components.Add(copy);
				if (copy is Behaviour b) Host.Added(b);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.m_Children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.SetParent(go.transform, false);
				cc.m_Prefab = false;
				cc.transform.localPosition = child.localPosition;
				cc.transform.localRotation = child.localRotation;
				cc.transform.localScale = child.localScale;
			}
			return go;
		}
	}
}
