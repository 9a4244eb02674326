/*
 * Lets a page item be dragged with the mouse or first touch inside a box around its start
 * position, then thrown. OnMouseDown records where it was gripped and pauses camera panning.
 * OnMouseDrag moves the item and measures its speed, and OnMouseUp resumes panning and gives that
 * speed to the rigidbody if there is one. Items without a rigidbody instead glide on in Update,
 * slowing each frame, but only while activated.
 */
using UnityEngine;

public class DragDrop : PageAsset {
	
	public Vector3 pos; 		//We store the position
	[HideInInspector]
	public Vector3 despos; 		//We store the distance 
	[HideInInspector]
	public Camera _camera;		//We store the camera
	/// <summary>
	/// Set in Start; all four Constraint distances are measured from here, and RecolocateOnTouch
	/// snaps back to it.
	/// </summary>
	public Vector3 OriginPos;	//Initialization for position the objects

	/// <summary>
	/// Added to the distance from the camera to z = 0 to form the depth given to
	/// ScreenToWorldPoint, e.g. a camera at z -10 gives 10 - 3.8 = 6.2.
	/// </summary>
	public float MagicTweakZ = -3.8f;
	public float Inertia_Force = 800.0f;

	//Staff constraint up/down/left/right
	public bool constraint_X;
	public bool constraint_Y;
	public float ConstraintUp;
	public float ConstraintDown;
	public float ConstraintLeft;
	public float ConstraintRight;
	//Flag to enable or disable re-colocation of the draggables.
	public bool RecolocateOnTouch;

	//Variables for rigidbody functionality
	[HideInInspector]
	public Vector3 PreviousPos;	//We store it for the speed
	[HideInInspector]
	public Vector3 Speed;		//We store it the speed
	public bool dragging = false;	//Boolean for know if is dragging or not

	public override void Start () {
		base.Start ();
		
		//Store the camera.
		_camera = GetPage().GetCamera();

		//Initialization of the position.
		OriginPos = this.transform.position;
	}

	public override void Update(){
		if(!activated)
			return;

		// Each frame moves the item by Speed × deltaTime × Inertia_Force, then scales Speed by
		// 0.9, so after 22 frames about a tenth is left (0.9^22 ≈ 0.098). An axis only advances
		// while the item is strictly inside its bounds, so the glide on that axis ends at an edge.
		if (!rigidbody && !dragging) {
			Vector3 newPos = transform.localPosition;

			if(!constraint_X){
				if (this.transform.position.x < OriginPos.x + ConstraintRight && this.transform.position.x > OriginPos.x - ConstraintLeft) {
					newPos.x += Speed.x * Time.deltaTime * Inertia_Force;
				}
			}

			if(!constraint_Y){
				if (this.transform.position.y < OriginPos.y + ConstraintDown && this.transform.position.y > OriginPos.y - ConstraintUp) {
					newPos.y += Speed.y * Time.deltaTime * Inertia_Force;
				}
			}

			transform.localPosition = newPos;
			//We slowly decrease the Speed, multiplying it for a number between 0 and 1.
			Speed *= 0.90f;	
		}
	}

	void OnMouseDrag(){
		dragging = true;

		//Depending on the platform we need to access the position of the mouse in a different way. So we write a condition to make it possible for touch screens and standard PC.
		if(Application.platform == RuntimePlatform.Android){
			//If is a touch screen we use this rule
			pos = _camera.ScreenToWorldPoint (new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,-_camera.transform.position.z + MagicTweakZ)) - despos;
		}
		else{
			//If is not a touch screen we do like always.
			pos = _camera.ScreenToWorldPoint (new Vector3(Input.mousePosition.x,Input.mousePosition.y,-_camera.transform.position.z + MagicTweakZ)) - despos;
		}

		//We get a number different from 0, when we are dragging, the difference between the drag we had the frame before and the drag right now divide by frame.
		Speed = (pos-PreviousPos)/Time.deltaTime;
		// On the first drag frame PreviousPos still holds the press position set in OnMouseDown;
		// e.g. a move of 0.1 units in a 0.02 s frame gives a Speed of 5 units/s.
		PreviousPos = pos;

		// Speed was taken from the unclamped pointer point, so pushing past a bound still records
		// motion toward it.
		if(constraint_X){
			pos.x = transform.position.x;
		}
		if(constraint_Y){
			pos.y = transform.position.y;
		}

		if(!constraint_X && pos.x > OriginPos.x + ConstraintRight){
			pos.x = OriginPos.x + ConstraintRight;
		}
		if(!constraint_X && pos.x < OriginPos.x - ConstraintLeft){
			pos.x = OriginPos.x - ConstraintLeft;
		}
		if(!constraint_Y && pos.y > OriginPos.y + ConstraintDown){
			pos.y = OriginPos.y + ConstraintDown;
		}
		if(!constraint_Y && pos.y < OriginPos.y - ConstraintUp){
			pos.y = OriginPos.y - ConstraintUp;
		}
		//We change the position of the object. No Lerp, we want the programm to be accurate when we are moving the object.
		this.transform.position = new Vector3(pos.x,pos.y,this.transform.position.z);
	}

	//On the release of the button everything that was necessary.
	void OnMouseUp(){
		// Flag to auto-update dragging flag.
		dragging = false;

		//We re-enable the MoveCamera Script, try to get it component, and if we find it re enable
		MoveCamera script = (MoveCamera)GetPage().GetCamera().GetComponent("MoveCamera");
		if(script){
			script.PauseMovement = false;
		}
		//We make sure the object is exactly where the cursor is
		this.transform.position = new Vector3(pos.x,pos.y,this.transform.position.z);

		if(rigidbody){
			//Store the Speed in the rigidbody.
			rigidbody.AddForce(Speed * Inertia_Force * Time.deltaTime);

			Speed.x = 0;
			Speed.y = 0;
		}
		
		//We need to restart the depth and deltapos.
		despos = new Vector3(0,0,0);
	}

	//When we press the object we need to initialize the deltapos with the right numbers.
	void OnMouseDown(){
		// Flag to auto-update dragging flag.
		dragging = true;

		//We disable the MoveCamera Script, try to get it component, and if we find it disable
		MoveCamera script = (MoveCamera)GetPage().GetCamera().GetComponent("MoveCamera");
		// Pausing panning keeps the drag from also moving the view; if the camera has no such
		// script, dragging works without it.
		if(script){
			script.PauseMovement = true;
		}
		// The snap comes before PreviousPos and the grip offset are taken, so both are measured
		// from OriginPos.
		if(RecolocateOnTouch){
			transform.position = OriginPos;
		}

		//Store the position for the Speed
		PreviousPos = this.transform.position;

		// Clears motion left from an earlier throw so the item doesn't keep drifting while held.
		if(rigidbody){
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
			rigidbody.inertiaTensorRotation = Quaternion.identity;
			rigidbody.isKinematic = true;
			rigidbody.isKinematic = false;
		}

		//Depending of the platform we need to access the position of the mouse in a different way. So we write a condition to make it possible for touch screens and standard PC.
		if(Application.platform == RuntimePlatform.Android){
			despos = _camera.ScreenToWorldPoint (new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,-_camera.transform.position.z + MagicTweakZ))-this.transform.position;}
		else{
			despos = _camera.ScreenToWorldPoint (new Vector3(Input.mousePosition.x,Input.mousePosition.y,-_camera.transform.position.z + MagicTweakZ))-this.transform.position;}
	}
}
