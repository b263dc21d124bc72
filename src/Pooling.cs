/*
 * Keeps reusable copies of one template GameObject in an active list and an inactive list.
 * SetupPool sets the template and preloads inactive copies. GetObject reuses the first inactive
 * copy, or creates a new active one when none is left. DeactiveObject and WipePool move copies
 * back to the inactive list instead of destroying them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pooling : MonoBehaviour {
	
	[SerializeField]
	private List<GameObject> _activeObjects;
	[SerializeField]
	private List<GameObject> _inactiveObjects;
	[SerializeField]
	private bool resizable;
	[SerializeField]
	private GameObject _template;
	[SerializeField]
	private bool _networkObject = false;


	// Use this for initialization
	public void SetupPool(int preloadAmount, GameObject template, bool resizable, bool networkObject = false) 
	{
		_activeObjects = new List<GameObject>();
		_inactiveObjects = new List<GameObject>();
		_networkObject = networkObject;

		_template = template;
		this.resizable = resizable;
		for(int i = 0; i <preloadAmount; i++)
		{
			AddObject(false);
		}




	}
	
	public GameObject GetObject()
	{
		GameObject go;
		if( _inactiveObjects.Count > 0)
		{
			go = _inactiveObjects[0];
			_inactiveObjects.Remove(go);
			_activeObjects.Add(go);
			go.SetActive(true);
		}
		else
		{
			go = AddObject(true);
		}
		go.SetActive(true);
		return go;
	}

	GameObject AddObject(bool active)
	{
		GameObject go;
		// Network pools spawn through Photon using the template's name rather than the object
		// itself.
		if(_networkObject)
			go = PhotonNetwork.Instantiate(_template.name, Vector2.zero, new Quaternion(), 0);
		else
			go = Instantiate(_template, Vector2.zero, new Quaternion()) as GameObject;


		if(!go)
		{
			Debug.LogError("newOb error - aborting AddObject()");
			return null;
		}

		// Each FloorPiece copy is told which pool owns it.
		if(go.GetComponent<FloorPiece>())
		{
			go.GetComponent<FloorPiece>().myParentPool = this;
		}


		go.SetActive(active);


		if(active)
		{
			_activeObjects.Add(go);
		}
		else
		{
			_inactiveObjects.Add(go);
		}

		if(go.transform.parent)
		{
			go.transform.parent = transform;
		}
	


		return go;
	}

	public void DeactiveObject(GameObject ob)
	{
		for(int i = 0; i < _activeObjects.Count;i ++)
		{
			if(_activeObjects[i] == ob)
			{
				ob.SetActive(false);
				_inactiveObjects.Add(ob);
				_activeObjects.Remove(ob);
			}
		}
	}

	public void WipePool()
	{
		// The loop runs over a copy because it removes items from _activeObjects as it goes.
		foreach(GameObject ob in _activeObjects.ToArray())
		{
			ob.SetActive(false);
			_inactiveObjects.Add(ob);
			_activeObjects.Remove(ob);
		}
	}
		
}
