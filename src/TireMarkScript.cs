/*
 * Fades out a tire-mark mesh once done is set: timer counts down from ControlScript.tireMarkTime,
 * then vertex alphas fall each frame, and the object is destroyed when all of them reach zero.
 */
using UnityEngine;

public class TireMarkScript : MonoBehaviour {

	[System.NonSerialized] public bool done;
	private float timer;
	private float alph = 1f;
	
	private Color[] col;
	private float delta;
	
	MeshFilter meshFil;

	public bool isSmooth;
	public Texture2D smoothTexture;

	public Material rimMaterial;

	void Start() {
		timer = ControlScript.tireMarkTime;
		meshFil = GetComponent<MeshFilter>();
		if(isSmooth) {
			renderer.material.mainTexture = smoothTexture;
		}
	}
	
	void Update () {
		delta = ControlScript.delta;
		if(done) {
			timer -= delta;
		}
		
		if(timer <= 0) {
			alph = 0;
			col = meshFil.mesh.colors;
			for (int i= 0; i < col.Length; i++) {
				// Drops at least 0.002 per frame; with delta 3 it drops 0.003.
				col[i].a -= Mathf.Max(0.002f, 0.001f * delta);
				if(col[i].a > alph) {
					alph = col[i].a;
				}
			}
			meshFil.mesh.colors = col;
		}
		
		if(alph <= 0 && done) {
			Destroy(gameObject);
		}
	}
}
