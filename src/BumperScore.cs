/*
 * Shows a "+"-prefixed score label over a world object's screen position, then fades and lifts it.
 * TriggerScorePopup places and arms the label, and Update animates it each frame until it has
 * risen a set distance, then disarms it and moves it aside.
 */
using UnityEngine;

public class BumperScore : MonoBehaviour {
	public UILabel 		labelText;
	private Transform	_transformCache;
	private Vector3		_screenSpaceBase;
	private Vector3		_screenSpacePos;
	private bool		_initialised;
	
	public float		tweenTime = 1f;
	
	
	private void Start()
	{
		_transformCache = transform;
	}
	
	
	public void TriggerScorePopup(Transform pos, string text)
	{
		labelText.alpha 		= 1f;
		labelText.text 			= "+" + text;
		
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
			// Alpha falls by 1 per tweenTime seconds and y rises 0.1 in that time, so with
			// tweenTime 1 both finish after about one second.
			labelText.alpha -= Time.deltaTime / tweenTime;
			
			_screenSpacePos.y += 0.1f * Time.deltaTime / tweenTime;
			_transformCache.position = _screenSpacePos;
			
			
			if(_screenSpacePos.y > (_screenSpaceBase.y + 0.1f))
			{
				_initialised = false;
				_screenSpacePos.x -= 62000;
				_transformCache.position = _screenSpacePos;
			}
		}
	}
}
