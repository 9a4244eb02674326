/*
 * A page item that a touch switches off and on again, playing its "Off" or "On" animation.
 * It starts on.
 */
using UnityEngine;

public class PageOnOff : PageAsset
{
	public bool StateOn = true;
	
	void OnMouseUp()
	{
		StateOn = !StateOn;
		
		if(animator)
			animator.Play(StateOn ? "On" : "Off");
	}
}
