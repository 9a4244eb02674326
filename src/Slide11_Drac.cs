/*
 * Animates a dragon that eats a food object dragged near its mouth. DracState 2 idles until some
 * food sets target, 0 scrubs a looking pose toward the food's angle, and the dragon starts eating
 * once its mouth is within 5.6 units. State 1 pulls the food into Drac_Esfera until the eat clip
 * nearly ends, then restores the food and clears target. Tutorial renderers fade to alpha 0.2
 * while food is dragged and return to 0.8 otherwise.
 */
using UnityEngine;

public class Slide11_Drac : PageAsset 
{
	public float FollowSpeed = 0.5f;
	
	public GameObject target;
	public GameObject MouthReference;
	public GameObject Drac_Esfera;
	
	public GameObject TutorialObject;
	
	public float TargetAngle;
	public float TargetTime;
	public float CurrentTime;
	public GameObject FX_Fire;
	public GameObject SoundDragon;
	
	public PageText Slide11_tex1;
	
	/// <summary>
	/// Shows Slide11_tex1 only after the first meal; Activate clears it.
	/// </summary>
	bool Eaten_once;

	Vector3 velocity = Vector3.zero;
	
	void Start () 
	{
		base.Start();
		DracState = 2;
		if (target){
			targetOrigin = target.transform.localPosition;
		}
	}
	
	public int DracState;
	Vector3 targetOrigin;
	
	public override void Activate(bool _activate)
	{
		base.Activate(_activate);
		TutorialObject.SetActive(true);
		Renderer[] ren= TutorialObject.GetComponentsInChildren<Renderer>();
		Slide11_tex1.Activate(false);
		Eaten_once = false;
		foreach (Renderer r in ren){
			r.material.color = new Color(1,1,1,0.8f);
		}
	}
	void Update () 
	{
		if(!animator)
			return;

		float distance;
		if (target) {
			distance = Vector3.Distance (MouthReference.transform.position, target.transform.position);
			TargetAngle = Vector3.Angle (Vector3.up, target.transform.localPosition);
			// Maps the food's angle from up to 0..1. 80° gives 0, and each extra degree adds
			// 0.0344, so 95° gives 0.516 and about 109° or more clamps to 1.
			TargetTime = (TargetAngle - 80) * 0.0344f;
				if (TargetTime>1) TargetTime=1;
				if (TargetTime<0) TargetTime=0;
		} else {
			// 8 is above the 5.6 eating distance, so state 0 cannot start eating without a target.
			distance = 8;
			TargetAngle = 0;
		}

		Slide11_Food Cfood;
		if (target) {
			Renderer[] ren= TutorialObject.GetComponentsInChildren<Renderer>();
			foreach (Renderer r in ren){
				r.material.color = new Color(1,1,1,0.2f);
			}
			Cfood = (Slide11_Food)(target.GetComponent("Slide11_Food"));
		
			// Food that is selected but not being dragged centres the pose at 0.5.
			if (!Cfood.isDragging) {
				TargetTime = 0.5f;
				ren= TutorialObject.GetComponentsInChildren<Renderer>();
				foreach (Renderer r in ren){
					r.material.color = new Color(1,1,1,0.8f);
				}
			}
		}
		else Cfood = null;
		switch (DracState) {
		case 0:
			// Moves CurrentTime toward TargetTime by FollowSpeed per second. At 0.5, going from 0
			// to 1 takes about two seconds, and it can step past the target and back each frame.
			if (CurrentTime <TargetTime) CurrentTime += FollowSpeed *  Time.deltaTime;
			if (CurrentTime >TargetTime) CurrentTime -= FollowSpeed *  Time.deltaTime;
			animator.speed = 0;
			// With speed 0 the clip is used as a pose: CurrentTime 1 shows its first frame and 0
			// its last.
			animator.Play ("Iddle_Looking", 0, 1 - CurrentTime);
			
			if (distance<5.6f) {
				DracState=1;
				animator.speed=1;
				animator.SetFloat("EatAngle", TargetTime);
				
				animator.Play ("Drac_Eat", 0, 0);
				
				// Before this branch target can only be non-null, because distance below 5.6 needs
				// a target.
				target.transform.position = Vector3.SmoothDamp(target.transform.position, Drac_Esfera.transform.position,  ref velocity, 0.15f);
				if (FX_Fire.particleSystem) FX_Fire.particleSystem.Play();
				if (Cfood) Cfood.bEaten=true;
				if (Cfood) Cfood.PlayParticles();
				if (SoundDragon.audio) {
					SoundDragon.audio.pitch = Random.Range(0.5f, 1.5f);
					SoundDragon.audio.Play ();
				}
				// Stays off until the eat clip finishes in state 1.
				collider.enabled = false;
			} 
			break;
		case 1:
		
			target.transform.position = Vector3.SmoothDamp(target.transform.position, Drac_Esfera.transform.position, ref velocity, 0.15f);
			target.transform.localScale = Drac_Esfera.transform.localScale;
			
			// Uses Cfood from this frame's target; the food is reparented under TargetReference so
			// OriginPos is read as a local position there.
			if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime>0.98f){
				DracState=0;
				// Starts the next look from the middle pose.
				CurrentTime=0.5f;
				target.transform.parent = GameObject.Find("TargetReference").transform;
				target.transform.localPosition = Cfood.OriginPos;
				target.transform.localScale = new Vector3(2,2,2);
				Cfood.bEaten =false;
				
				TutorialObject.SetActive (false);
				target = null;
				
				animator.speed=1;
				DracState=2;
				animator.Play ("Iddle");
				
				collider.enabled = true;
				if (!Eaten_once){
					Slide11_tex1.enabled = true;
					Slide11_tex1.Activate(true);
					Eaten_once = true;
				}
				
			}
			break;
		case 2:
			if (target != null)
				DracState = 0;
		break;
		}
	}
}
