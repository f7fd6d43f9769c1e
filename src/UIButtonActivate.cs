using UnityEngine;

/// <summary>
/// Simple UI button that activates the specified target game object when clicked.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;            // The target object to activate
	public bool state = true;            // State to set the target to

	void OnClick ()
	{
		// With no target, clicks do nothing; a false state hides the target instead.
		if (target != null)
			NGUITools.SetActive(target, state);
	}
}
