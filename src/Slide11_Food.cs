/*
 * Makes a vegetable draggable toward the dragon. OnMouseDown makes it the dragon's target,
 * OnMouseDrag keeps it under the pointer and measures its speed, and OnMouseUp returns it to
 * OriginPos unless eaten and pushes any rigidbody with that speed. Update holds it at its origin
 * while another object is the target.
 */
using UnityEngine;

public class Slide11_Food : PageAsset 
{
	Vector3 pos;
	
	Camera _camera;
	
	public Vector3 OriginPos;
	
	public float MaxDisplacement_X;
	public float MaxDisplacement_Y;
	public bool bEaten;
	
	public bool isDragging;
	
	/// <summary>
	/// PlayParticles plays an effect only for values 1 to 6.
	/// </summary>
	public int current_Vegetable=1;

	public Material mat1;
	public Material mat2;
	public Material mat3;
	public Material mat4;
	public Material mat5;
	public Material mat6;
	
	GameObject _holder;
	
	Slide11_Drac drac_holder;
	
    public bool RecolocateOrigin = true;
	public float MagicAdjustment = -2.5f;
	
	public float Inertia_Force = 800;
	
	public override void Start()
	{
		base.Start();
		_camera = GetPage().GetCamera();
		
		OriginPos = transform.localPosition;
		
		_holder = GameObject.Find("Drac_s11");
		drac_holder = (Slide11_Drac)_holder.GetComponent("Slide11_Drac");
	}
	
    public override void Update()
	{
		if (!activated) return;
		
		// Only the current target may move; others stay at origin with scale 2.
		if (drac_holder.target != gameObject) {
			transform.localPosition = OriginPos;
			transform.localScale = new Vector3(2,2,2);
			bEaten=false;
		}
	}
	
    private Vector3 PreviousPos;
	private Vector3 Speed;
	void OnMouseDrag()
	{
		if (bEaten) {
			// Eaten food ignores dragging and clears this frame's input axes.
			Input.ResetInputAxes();
			return;
		}
		isDragging = true;
		
		// Computed from pos before this frame's new pointer read, so Speed trails the pointer by
		// one frame.
		Speed = (pos - PreviousPos) / Time.deltaTime;
		
		PreviousPos = pos;

		if (Application.platform == RuntimePlatform.Android){
            // ScreenToWorldPoint depth is -camera z minus MagicAdjustment: a camera at z -10 with
            // the default -2.5 gives 12.5 units.
            pos = _camera.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, -_camera.transform.position.z-MagicAdjustment));   
        }
        else{
			pos = _camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -_camera.transform.position.z-MagicAdjustment));   
		}
		// Places the food 1.1 above the pointer and one unit nearer the camera than OriginPos.z.
		transform.position = new Vector3(pos.x, pos.y+1.1f, OriginPos.z-1);
	}
	
	public void OnMouseUp()
	{
		if (!bEaten)
			transform.localPosition = OriginPos;
		
		if (rigidbody) {
			// Zeroing x and y stops a later release without dragging from reusing the old push.
			rigidbody.AddForce(Speed * Inertia_Force * Time.deltaTime);
			Speed.x = 0;
			Speed.y = 0;
		}
		
		isDragging = false;
        
	}
	
	void OnMouseDown()
	{
		drac_holder.target = gameObject;
		if (audio) audio.Play ();
	}
	
	public void PlayParticles(){
		switch (current_Vegetable){
		// Called by the dragon when it eats this food.
		case 1: GameObject.Find("FX_Tomate").particleSystem.Play(); break;
		case 2: GameObject.Find("FX_Zanahoria").particleSystem.Play(); break;
		case 3: GameObject.Find("FX_Patata").particleSystem.Play(); break;
		case 4: GameObject.Find("FX_Guisantes").particleSystem.Play(); break;
		case 5: GameObject.Find("FX_Cebolla").particleSystem.Play(); break;
		case 6: GameObject.Find("FX_Brocoli").particleSystem.Play(); break;
		}
		
	}
	
	
}
