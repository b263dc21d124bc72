/*
 * Places a text label over a world object's screen position, then fades and lifts it.
 * TriggerScorePopup arms it, and Update animates it until it has risen 0.1, then disarms it and
 * moves it aside.
 */
using UnityEngine;

public class ScorePopup : MonoBehaviour 
{

	public UILabel 		labelText;
	private Transform	_transformCache;
	private Vector3		_screenSpaceBase;
	private Vector3		_screenSpacePos;
	private bool		_initialised;
	
	public float		tweenTime = 1f;
	
	
	private void Start()
	{
		_transformCache = transform;
		// Doubles the inspector time, so the default 1 gives a two-second fade and rise.
		tweenTime *= 2f;
	}
	
	
	public void TriggerScorePopup(Transform pos, string text)
	{
		labelText.alpha 		= 1f;
		labelText.text 			= text;
		
		NGUIMath.OverlayPosition(transform, pos.position, Camera.main, UICamera.mainCamera);
		
		_transformCache 		= transform;
		_screenSpaceBase 		= _transformCache.position;
		_screenSpaceBase.z 		= 0;
		_transformCache.position= _screenSpaceBase;
		
		_screenSpacePos = _screenSpaceBase;
		
		_initialised = true;
	}
	
	
	private void Update()
	{
		if(_initialised)
		{
			labelText.alpha -= Time.deltaTime / tweenTime;
			
			_screenSpacePos.y += 0.1f * Time.deltaTime / tweenTime;
			_transformCache.position = _screenSpacePos;
			
			
			if(_screenSpacePos.y > (_screenSpaceBase.y + 0.1f))
			{
				_initialised = false;
				// Moves the finished label far along x instead of hiding it; the next trigger
				// repositions it.
				_screenSpacePos.x -= 62000;
				_transformCache.position = _screenSpacePos;
			}
		}
	}
}
