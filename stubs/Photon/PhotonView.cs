// Stand-in for Photon PUN's PhotonView and RPCs: a view's ID and owner, and RPCs run on this
// process's scripts by reflection (methods marked [PunRPC] or the engine's [RPC]) and recorded in
// PhotonHost for the other clients, which have no code here. Also Photon.MonoBehaviour, the
// GetPhotonView extension, and the bare PhotonStream and PhotonMessageInfo.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class PhotonMessageInfo { }

/// <summary>What OnPhotonSerializeView writes and reads; nothing in the game serializes a view.</summary>
public class PhotonStream { }

public static class Extensions
{
	public static PhotonView GetPhotonView(this GameObject go) { return go.GetComponent<PhotonView>(); }
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

/// <summary>A view without owner is a scene object: it is the master client's, and this client's out of a room.</summary>
public class PhotonView : Photon.MonoBehaviour
{
	public int viewID { get; set; }
	public PhotonPlayer owner { get; internal set; }
	public bool isMine { get { return owner == null ? !PhotonNetwork.inRoom || PhotonNetwork.isMasterClient : owner.isLocal; } }

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		PhotonHost.SentRpcs.Add((this, methodName, target, parameters));
		if (target != PhotonTargets.Others) Execute(methodName, parameters);
	}

	// Calls the method on every script of this object that has it, missing optional arguments
	// taking their defaults; a method that returns IEnumerator runs as a coroutine.
	internal void Execute(string methodName, object[] args)
	{
		int receivers = 0;
		foreach (UnityEngine.MonoBehaviour script in GetComponents<UnityEngine.MonoBehaviour>())
		{
			MethodInfo m = Find(script.GetType(), methodName, args.Length);
			if (m == null) continue;
			receivers++;
			object[] all = m.GetParameters().Select((p, i) => i < args.Length ? args[i] : p.DefaultValue).ToArray();
			try { if (m.Invoke(script, all) is IEnumerator routine) script.StartCoroutine(routine); }
			catch (TargetInvocationException e) { Host.Report(e.InnerException); }
		}
		if (receivers == 0) Debug.LogError("PhotonView with ID " + viewID + " has no RPC method \"" + methodName + "\" taking " + args.Length + " argument(s).");
	}

	static MethodInfo Find(Type type, string name, int count)
	{
		for (Type t = type; t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name == name && (m.IsDefined(typeof(PunRPC)) || m.IsDefined(typeof(RPC))) && ps.Length >= count && ps.Skip(count).All(p => p.HasDefaultValue)) return m;
			}
		return null;
	}
}
