using UnityEngine;
public class MoveCamera : PageAsset {
	
	public float panSpeed = 2.0f;
	public float returnFactor = 2.5f;
	public bool PanX = false;
	public bool PanY = false;
	
	public float Min_X = 0.0f; 
	public float Max_X = 0.0f; 
	public float Min_Y = 0.0f; 
	public float Max_Y = 0.0f; 

	private Vector3 mouseOrigin;
	private bool isPanning = false;
	public bool isExtraPanning = false;
	
	public Vector3 dummy;
	private Vector3 lastMousePosition;

	private Animation CameraAnim;

	public bool PauseMovement = false;
	public Vector3 DummyAcceleration;
	
	public override void Start () {

		base.Start();
		CameraAnim = base.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	public override void Update () {

		// If the movement is paused, don't track the movement of the camera
		if (PauseMovement || !activated)
			return;
			
		if (!PanX && !PanY)
			return;
		
		// When the click is down...
		if (Input.GetMouseButtonDown(0))
		{
			// ...the camera animation is stopped if the camera is being animated...
			mouseOrigin = Input.mousePosition;
			isPanning = true;
			isExtraPanning = false;
			
			if (CameraAnim && CameraAnim.isPlaying )
			{
				Vector3 originalPosition = transform.localPosition;
				animation.Stop();
				transform.localPosition = originalPosition;
			}
		}
		
		// If the camera is being panned, a dummy point is created, based on the point
		// where the mouse button is released and the location where the click originated
		if (isPanning)
		{
			dummy = Input.mousePosition - mouseOrigin;
			
			// The value is multiplied for an aceleration factor
			dummy.x = dummy.x * Time.deltaTime * returnFactor;
			dummy.y = dummy.y * Time.deltaTime * returnFactor;
			
			// The origin vector is funcionally used as a dummy mouse point! The released mouse position
			// is just the contrary of that point
			mouseOrigin += dummy;
		}

		// If the button is released, the camera acceleration is computed, assigning the slowing down
		// point to mouseOrigin and calling the PanCamera function
		if (!Input.GetMouseButton(0))
		{
			// Storing the mouse release point...
			if (isPanning)
			{
				lastMousePosition = Input.mousePosition;
				isExtraPanning = true;
			}
			
			// Mouse is no longer being panned
			isPanning = false;
		}
		
		// Slowing down movement
		if (isExtraPanning)
		{
			// Dummy acceleration...
			dummy = lastMousePosition - mouseOrigin;
			
			// ...exactly the same as above...
			dummy.x = dummy.x * Time.deltaTime * returnFactor;
			dummy.y = dummy.y * Time.deltaTime * returnFactor;
			mouseOrigin += dummy;
			
			// Visibly, it acts the same as classic pan
			PanCamera(lastMousePosition);
			
			// Easy stopping policy
			if (dummy.x < 0.1f && dummy.x > -0.1f && dummy.y < 0.1f && dummy.y > -0.1f)
				isExtraPanning = false;
		}

		
		// Default pan
		if (isPanning)
			PanCamera(Input.mousePosition);

	}
	
	
	// PANCAMERA function
	private void PanCamera(Vector3 _mousePosition)
	{
		Vector3 offset;
		Vector3 pos;

		// Checking the new position returned by the mouse event and transforming it into
		// viewport coordinates into the scene
		offset = camera.ScreenToViewportPoint(_mousePosition - mouseOrigin);
		
		pos = new Vector3(offset.x * panSpeed*Time.deltaTime, offset.y * panSpeed*Time.deltaTime, 0);
		
		// Condition for Speed on eeach axis...
		if (!PanX)
			pos.x = 0;
		if (!PanY)
			pos.y = 0;
			
		transform.Translate(-pos, Space.Self );
		
		if (PanX)
		{
			if ( transform.localPosition.x < Min_X )
			{
				transform.localPosition = new Vector3(Min_X, transform.localPosition.y, transform.localPosition.z );
				
				if (!isPanning)
				{
					isExtraPanning = true;
					
					// To set the desired impact at the end of the pan, we set a dummy point
					mouseOrigin.x = Min_X + 40.0f;
					lastMousePosition.x = Min_X;
				}
			}
			
			if ( transform.localPosition.x > Max_X )
				{
				transform.localPosition = new Vector3(Max_X, transform.localPosition.y, transform.localPosition.z);
				
				if (!isPanning)
				{
					isExtraPanning = true;
					
					// To set the desired impact at the end of the pan, we set a dummy point
					mouseOrigin.x = Max_X - 40.0f;
					lastMousePosition.x = Max_X;
				}
			}
		}
		
		if (PanY)
		{
			if ( transform.localPosition.y < Min_Y )
				transform.localPosition = new Vector3(transform.localPosition.x, Min_Y, transform.localPosition.z );

			if ( transform.localPosition.y > Max_Y )
				transform.localPosition = new Vector3(transform.localPosition.x, Max_Y, transform.localPosition.z);
		}
	}
}
