/*
 * Starts loading build index 1 asynchronously and meanwhile steps a loading label through fixed
 * texts one second apart.
 */
using UnityEngine;
using System.Collections;

public class EvtenoPreloading : MonoBehaviour
{
	
	// Use this for initialization
	IEnumerator Start ()
	{
		
		AsyncOperation async = Application.LoadLevelAsync(1);
		yield return async;
	}
	
	float loadingTimer;
	
	[SerializeField]
	private UILabel LoadingText;
	
	// Update is called once per frame
	void Update ()
	{
		loadingTimer += Time.deltaTime;
		
		// Later checks overwrite earlier ones, so at 3.5 seconds the label reads Loading
		// Obstacles. The text follows elapsed time, not load progress.
		if(loadingTimer >= 1.0f)
		{
			LoadingText.text = "Loading Textures";
		}
		if(loadingTimer >= 2.0f)
		{
			LoadingText.text = "Loading Vehicles";
		}
		if(loadingTimer >= 3.0f)
		{
			LoadingText.text = "Loading Obstacles";
		}
		if(loadingTimer >= 4.0f)
		{
			LoadingText.text = "Loading Items";
		}
		if(loadingTimer >= 5.0f)
		{
			LoadingText.text = "Final Loading";
		}
	}
}
