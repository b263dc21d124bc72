/*
 * Animates a spinner by stepping through nine fixed poses, one every 0.075 seconds at most. Each
 * pose adds 40 degrees about Z and a small offset from the position captured at start.
 */
using UnityEngine;

public class LoadingSpinner : MonoBehaviour {


    /// <summary>
    /// Seconds since the last step; it is reset to zero rather than reduced, so leftover time is
    /// dropped.
    /// </summary>
    private float rotateTimer = 0;   
    private float rotatePosition = 0;
	private Vector3 pos;


    
	// Use this for initialization
	void Start () {

		// Offsets are applied to this base position, not added each frame, so the spinner doesn't
		// drift.
		pos = transform.position;

	}
	
	// Update is called once per frame
	void Update () {

        rotateTimer += Time.deltaTime;
        if(rotateTimer >= .075f)
        {
            rotateTimer = 0;
            rotatePosition++;
        }
        // Nine poses of 40 degrees make a full turn. A cycle takes at least 9 × 0.075 = 0.675
        // seconds, and longer when frames exceed the step time, since at most one step happens per
        // frame.
        if(rotatePosition == 9)
        {
            rotatePosition = 0;
        }


        if (rotatePosition == 0)
        {
            transform.rotation = Quaternion.Euler(0,0,0);
            transform.position = new Vector3( pos.x + 0.012f, pos.y, pos.z );
        }
        if(rotatePosition == 1)
        {
            transform.rotation = Quaternion.Euler(0, 0, 40);
            transform.position = new Vector3( pos.x + 0.011f, pos.y, pos.z );


        }
        if (rotatePosition == 2)
        {
            transform.rotation = Quaternion.Euler(0, 0, 80);
            transform.position = new Vector3( pos.x + 0.012f, pos.y, pos.z );


        }
        if (rotatePosition == 3)
        {
            transform.rotation = Quaternion.Euler(0, 0, 120);
            transform.position = new Vector3( pos.x + 0.01f, pos.y, pos.z );


        }
        if (rotatePosition == 4)
        {
            transform.rotation = Quaternion.Euler(0, 0, 160);
            transform.position = new Vector3( pos.x + 0.008f, pos.y, pos.z );


        }
        if (rotatePosition == 5)
        {
            transform.rotation = Quaternion.Euler(0, 0, 200);
            transform.position = new Vector3( pos.x+0.004f, pos.y, pos.z );


        }
        if (rotatePosition == 6)
        {
            transform.rotation = Quaternion.Euler(0, 0, 240);
            // Poses 6 to 8 also sit 0.005 below the base position.
            transform.position = new Vector3( pos.x + 0.005f, pos.y - 0.005f, pos.z );


        }
        if (rotatePosition == 7)
        {
            transform.rotation = Quaternion.Euler(0, 0, 280);
            transform.position = new Vector3( pos.x + 0.008f, pos.y - 0.005f, pos.z );


        }
        if (rotatePosition == 8)
        {
            transform.rotation = Quaternion.Euler(0, 0, 320);
            transform.position = new Vector3( pos.x + 0.011f, pos.y - 0.005f, pos.z );                     
        }
    }
}
