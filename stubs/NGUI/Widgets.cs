// Stand-in for the NGUI UI kit's widgets and helpers: widgets hold colour, text, sprite and
// texture; buttons colour their widget by state; progress bars hold a 0..1 value; grids lay their
// children out in cells; scroll views return to where they started. Written from the game's calls.
using System.Linq;
using UnityEngine;

/// <summary>Any drawn element: a colour whose alpha is kept in 0..1.</summary>
public class UIWidget : MonoBehaviour
{
	public Color color { get; set; } = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = Mathf.Clamp01(value); color = c; }
	}
}

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
}

public class UISprite : UIWidget
{
	/// <summary>One edge's anchor: where it sits relative to its target, 0 at the target's left or bottom, 1 at its right or top.</summary>
	public class AnchorPoint
	{
		public float relative;
		public AnchorPoint(float relative) { this.relative = relative; }
	}

	public string spriteName { get; set; }
	public AnchorPoint leftAnchor = new AnchorPoint(0f), rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f), topAnchor = new AnchorPoint(1f);
}

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
}

/// <summary>A group of widgets; the game only shows and hides it.</summary>
public class UIPanel : MonoBehaviour { }

/// <summary>Colours the widget on its object by state: default or disabled colour.</summary>
public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Disabled }

	public Color defaultColor = Color.white, disabledColor = Color.gray;

	public void SetState(State state, bool instant)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = state == State.Normal ? defaultColor : disabledColor;
	}
}

public class UIButton : UIButtonColor { }

public class UIProgressBar : MonoBehaviour
{
	float m_Value = 1f;

	public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }

/// <summary>Lays its active children out left to right in cells, in one row.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(i * cellWidth, 0f, child.localPosition.z);
			i++;
		}
	}
}

/// <summary>Scrolling moves the view; ResetPosition puts it back where it started.</summary>
public class UIScrollView : MonoBehaviour
{
	Vector3? start;

	void Awake() { start = transform.localPosition; }

	public void ResetPosition()
	{
		if (start == null) start = transform.localPosition;
		transform.localPosition = start.Value;
	}
}

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
	/// <summary>The camera of the first enabled UICamera in the scene, or null.</summary>
	public static Camera mainCamera
	{
		get { return FindObjectsOfType<UICamera>().Where(c => c.enabled).Select(c => c.camera).FirstOrDefault(); }
	}
}

public static class NGUIMath
{
	/// <summary>Moves trans to the point the UI camera shows over worldPos as seen by worldCam; without both cameras it stays.</summary>
	public static void OverlayPosition(Transform trans, Vector3 worldPos, Camera worldCam, Camera myCam)
	{
		if (worldCam == null || myCam == null) return;
		trans.position = myCam.ScreenToWorldPoint(worldCam.WorldToScreenPoint(worldPos));
	}
}

public static class NGUITools
{
	/// <summary>A random integer from min to max, both included.</summary>
	public static int RandomRange(int min, int max) { return Random.Range(min, max + 1); }
}
