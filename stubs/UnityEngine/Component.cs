// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: enabled state with
// OnEnable/OnDisable, Invoke and InvokeRepeating, coroutines and message dispatch by name.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
		/// <summary>
		/// Only compares strings, so a tag that is not defined gives false here, where Unity
		/// reports it as an error.
		/// </summary>
		public bool CompareTag(string t) { return m_GameObject.tag == t; }
		public void SendMessage(string methodName, object value = null) { m_GameObject.SendMessage(methodName, value); }

		internal virtual void DestroyComponent()
		{
			if (m_Destroyed) return;
			m_GameObject.components.Remove(this);
			m_Destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		[HostOnly] internal bool m_Awoken, m_Started;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (m_Awoken && gameObject.activeInHierarchy) Host.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && !m_Destroyed && m_GameObject.activeInHierarchy; } }

		internal override void DestroyComponent()
		{
			if (m_Destroyed) return;
			if (m_Awoken && isActiveAndEnabled) Host.Send(this, "OnDisable");
			if (m_Awoken) Host.Send(this, "OnDestroy");
			base.DestroyComponent();
			Host.Removed(this);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[HostOnly] internal List<Host.Invocation> m_Invokes = new List<Host.Invocation>();
		[HostOnly] internal List<Coroutine> m_Coroutines = new List<Coroutine>();


		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			m_Invokes.Add(new Host.Invocation { method = methodName, due = Host.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName) { m_Invokes.RemoveAll(i => i.method == methodName); }


		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { routine = routine };
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				co.done = true;
				return co;
			}
			m_Coroutines.Add(co);
			co.Step();
			return co;
		}


		public void StopAllCoroutines() { m_Coroutines.ForEach(c => c.done = true); }
	}
}
