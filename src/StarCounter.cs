/*
 * Sets the object's x scale once at start from the screen aspect: 0.12 for 1.7 and wider, 0.135
 * from 1.5, else 0.15.
 */
using UnityEngine;

public class StarCounter : MonoBehaviour
{
	public float _aspect;
	public float x_multiplier = 0.100f;
	
	
	// Use this for initialization
	void Start () 
	{
		// The cast to float matters, since integer division would make 1920/1080 equal 1 and fall
		// to the 0.15 case.
		_aspect = (float) Screen.width / Screen.height;
		
			if(_aspect >= 1.7f)
			{
				transform.localScale = new Vector3(0.12f,transform.localScale.y ,transform.localScale.z);
			}
			else if(_aspect >= 1.5f)
			{
				transform.localScale = new Vector3(0.135f,transform.localScale.y ,transform.localScale.z);
			}
			else
			{
				transform.localScale = new Vector3(0.15f,transform.localScale.y ,transform.localScale.z);
			}	
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
		
	}
}
