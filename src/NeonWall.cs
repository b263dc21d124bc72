/*
 * Scrolls the renderer's main texture over time, moving it along y at half the x speed.
 */
using UnityEngine;

public class NeonWall : MonoBehaviour 
{
	private Renderer rend;
	private float _offset;
	public float scrollSpeed = 0.5f;
	
	
	
	void Start() {
		rend = GetComponent<Renderer>();
	}
	void Update() {
		_offset = Time.time * scrollSpeed;
		rend.material.SetTextureOffset("_MainTex", new Vector2(_offset, _offset * 0.5f));
	}
}
