/*
 * Base behaviour for everything placed on a page. Items start deactivated and stay dormant until
 * Activate(true), which resets their clock and turns on physics, collider, camera and animation;
 * Activate(false) freezes them again. While an item is active, LateUpdate counts time whenever the
 * owning page isn't paused, and UpdateAnimation uses that time to start the Animation component
 * after animationDelay.
 */
using UnityEngine;

public class PageAsset : MonoBehaviour {

	[HideInInspector]
	public Animator animator;
	
	public bool activated = false;
	[HideInInspector]
	public bool animationPlayed = false;
	[HideInInspector]
	public float time = 0f;
	public float animationDelay = 0f;
	public bool animationLoop = false;

	public bool lookAtCamera = false;

	[HideInInspector]
	public GenericPage _page;
	[HideInInspector]
	public GenericPage _page2;
	[HideInInspector]
	public Transform parent;

	public bool DoNotRestartOnPageChange = false;
	public bool DoNotModifyCollider = false;
	
	// Awake is called immediately after all objects are initialized
	public void Awake(){
	}
	// Use this for initialization
	public virtual void Start () {
		animator = GetComponent<Animator>();
		animationPlayed = false;
		// Si no se llama a activate en el Start, el objeto esta activo siempre
		Activate(false);
	}
	
	// Update is called once per frame
	public virtual void Update () {

		if(!activated)
			return;

		// Si se quiere que el objeto mire a la camara
		if( lookAtCamera ){
			// Only items without their own camera turn, and the target keeps the item's height so
			// the item only swings around the vertical axis.
			if(camera == null) {
				Vector3 cameraPos = GetPage().GetCamera().transform.position;
				cameraPos.y = transform.position.y;
				transform.LookAt(cameraPos,Vector3.up);			
			}
		}

		UpdateAnimation();		
	}
	
	public virtual void LateUpdate(){

		if(!activated)
			return;

		_page = GetPage();
		
		if(_page && _page.state != PageState.Pause)
			time += Time.deltaTime ;
	}
		
	public virtual void Activate(bool _activate){
		activated = _activate;
		if(_activate){
			time = 0;
			if(animator)
				animator.enabled = true;
			
			
			animationPlayed = false;
			
			if(rigidbody){
				rigidbody.isKinematic = false;
				rigidbody.WakeUp();
			}
			
			// DoNotModifyCollider leaves the collider untouched in both branches.
			if(collider && !DoNotModifyCollider){
				collider.enabled = true;
			}
			
			if(animator && !DoNotRestartOnPageChange)
				animator.Play(0);
			
			if(camera != null){
				camera.transparencySortMode = TransparencySortMode.Orthographic;
				camera.enabled = true;
				Camera.SetupCurrent(camera);
			}
			
			if(animation != null){
				animation.Rewind();
			}
			
		}else{
			
			if(rigidbody){
				rigidbody.isKinematic = true;				
			}
			if(collider && !DoNotModifyCollider){
				collider.enabled = false;
			}
			
			if(camera != null){
				camera.enabled = false;
			}
			
			if(animator)
				animator.enabled = false;
		}
	}
	
	public virtual void UpdateAnimation(){
		// Usando el componente Animation.
		Animation anim = GetComponent<Animation>();
		if(anim == null)
			return;
		
		// With animationDelay 2, the clip starts once 2 unpaused seconds have passed since
		// activation; afterwards it replays each time it finishes, but only when animationLoop is
		// set.
		if(time > animationDelay && !anim.isPlaying){
			if(!animationPlayed || animationLoop){
				animationPlayed = true;
				anim.Play();
			}
		}	
	}
	
	public GenericPage GetPage(){
		
		// The search starts at the parent, so a GenericPage on this object itself is not found;
		// null comes back if no ancestor has one.
		parent = transform.parent;
		
		while(parent != null){
			_page2 = parent.GetComponent<GenericPage>();
			if(_page2 != null){
				return _page2;
			}else{
				parent = parent.parent;
			}
		}		
		return null;		
	}
}
