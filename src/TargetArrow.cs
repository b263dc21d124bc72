using UnityEngine;

public class TargetArrow : MonoBehaviour
{
	public static TargetArrow Instance;

	void Awake()
	{
		Instance = this;
	}

	public void ChangeTarget(GameObject target) { }
	public void SetColors(Color near, Color far) { }
	public void RemoveTarget() { }
}
