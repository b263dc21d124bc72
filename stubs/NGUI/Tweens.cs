// Stand-in for the NGUI UI kit's tweens: an enabled tween moves its factor from 0 to 1 (or back)
// over duration seconds after delay, in Update, and applies it, stopping at the end. Written from
// the game's calls.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once }

	public Style style = Style.Once;
	public float delay, duration = 1f;

	float factor, waited;
	int direction = 1;

	void Update()
	{
		float dt = Time.deltaTime;
		if (waited < delay)
		{
			waited += dt;
			if (waited < delay) return;
			dt = waited - delay;
		}
		factor += direction * (duration > 0f ? dt / duration : 1f);
		factor = Mathf.Clamp01(factor);
		Apply(factor);
		if (factor == (direction > 0 ? 1f : 0f)) enabled = false;
	}

	public void PlayForward() { direction = 1; enabled = true; }

	public void PlayReverse() { direction = -1; enabled = true; }

	/// <summary>Back to the start of the current direction, the delay to wait again.</summary>
	public void ResetToBeginning()
	{
		waited = 0f;
		factor = direction > 0 ? 0f : 1f;
		Apply(factor);
	}

	protected abstract void Apply(float factor);
}

/// <summary>Tweens the colour of the widget on its object (or a colour of its own when there is none).</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	Color own = Color.white;

	public Color value
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : own; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; else own = value; }
	}

	protected override void Apply(float factor) { value = Color.Lerp(from, to, factor); }
}

/// <summary>Tweens the local rotation between two sets of Euler angles, so a turn past 360 degrees spins.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from, to;

	protected override void Apply(float factor) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor)); }
}
