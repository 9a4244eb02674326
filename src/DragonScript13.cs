/*
 * While active, keeps the three linked interactive objects from taking clicks whenever this
 * object's animator is in its Pressed state, and turns their colliders back on in every other
 * state.
 */
using UnityEngine;

public class DragonScript13 : PageAsset
{
	public PageInteractive Disable1;
	public PageInteractive Disable2;
	public PageInteractive Disable3;

	
	// Use this for initialization
	void Start ()
	{
		base.Start ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(activated == false)
			return;
		
		if(animator)
		{
			// This is checked every frame on layer 0, so the colliders follow the animation as it
			// plays.
			if(animator.GetCurrentAnimatorStateInfo(0).IsName("Pressed") == true)
			{
				Disable1.collider.enabled = false;
				Disable2.collider.enabled = false;
				Disable3.collider.enabled = false;
			}
			else
			{
				Disable1.collider.enabled = true;
				Disable2.collider.enabled = true;
				Disable3.collider.enabled = true;
			}  
		}

	}
}
