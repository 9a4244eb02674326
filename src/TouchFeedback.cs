/*
 * On mouse release, moves a particle effect under the current page's camera, 2.7 units ahead of
 * the touch point, and plays it.
 */
using UnityEngine;

public class TouchFeedback : MonoBehaviour {
	
	void Start () 
	{
	}
	
	void Update () {
		if (Input.GetMouseButtonUp(0))
		{
			transform.parent = main.CurrentGP.GetCamera().transform;
			transform.position = main.CurrentGP.GetCamera().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 2.7f));
			particleSystem.Play();
		}
	}
}
