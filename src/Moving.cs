/*
 * Moves an item to one of its destination markers each time it is released. The path is a straight
 * line with a sideways wave that is widest halfway and fades out on arrival. OnMouseUp picks the
 * next marker and MoveTo sets up the trip. Update advances it, turns the item toward its heading
 * and, when idle, pins the item to its current marker. A particle hint plays every 3 to 9 seconds
 * while the item is untouched.
 */
using UnityEngine;

public class Moving : PageInteractive {
	
	public enum DestinationSelection{
		Sequential,
		Random
	};
	
	public enum TrajectoryMode{
		Straight,
		Butterfly
	}
	
	public PageAsset[] destinations;
	public float maxSpeed = 1.0f;
	public float waveAmplitude = 0.15f;
	public float wavefrequency = 3.0f;
	public DestinationSelection destinationSelection = DestinationSelection.Sequential;
	
	[HideInInspector]
	public bool isMoving;
	protected int curDestinationIdx = 0;
	protected Vector3 destination;
	public float randomVariation = 0.0f;
	
	protected Vector3 straightPos;
	protected Vector3 straightDir;
	protected float straightDist;
	protected float curStraightDist;
	
	protected float curTime;
	protected float straightTime;
	
	public override void Start () {
		base.Start();
		animator = GetComponent<Animator>();
	}
	
	public override void Update(){
		FxSignTime += Time.deltaTime;
		if(FX_Sign && FxSignTime > TimetoSign){
			if(!bTouched){
				FX_Sign.particleSystem.Play();
			}
			FxSignTime = 0;
			TimetoSign = Random.Range ( 3f , 9f);
		}
		if (isMoving) {
			straightPos += straightDir * maxSpeed * Time.deltaTime ;
			curStraightDist += maxSpeed * Time.deltaTime ;
			curTime += Time.deltaTime ;
			float amplitude;
			float varDist = curStraightDist / straightDist;
			// The wave size rises and falls with progress: with waveAmplitude 0.15, a quarter of
			// the way gives 0.075, halfway 0.15, and three quarters 0.075 again.
			if(varDist < 0.5f){
				amplitude = waveAmplitude * varDist * 2.0f;
			}
			else{
				amplitude = waveAmplitude * (1.0f - varDist) * 2.0f;
			}
			
			// Crossing the heading with the z axis gives a sideways direction in the XY plane for
			// the wave offset.
			Vector3 perpenDir = Vector3.Cross(straightDir,Vector3.forward);
			
			float varTime = curTime * wavefrequency * Mathf.PI;
			while(varTime > 180){
				varTime -= 2*Mathf.PI; // whole periods of the cosine
			}
			float curveFactor = Mathf.Cos ( varTime ) ;
			transform.position = straightPos  + curveFactor * amplitude * perpenDir ;
			
			
			Vector3 targetDir = straightDir;
			targetDir.z = 0;
			Vector3 forwardDir = transform.forward ;
			forwardDir.z = 0;
			forwardDir.Normalize() ;
			float angle = Vector3.Angle(forwardDir,targetDir);
			// Turning by half the remaining angle each frame eases the item round, and headings
			// within 10 degrees are left alone.
			if(Mathf.Abs(angle) > 10){
				transform.Rotate(Vector2.up, angle*0.5f, Space.Self) ;
			}
			
			
			if(curStraightDist >= straightDist || Vector3.Distance (transform.position,destination) < 0.05f){
				transform.position = destination;
				isMoving = false;
				if(animator != null){
					animator.SetBool("Moving",false);
				}
			}
		}else if(destinations.Length > 0){
			// While idle, the item follows its current marker, so moving the marker moves the
			// item.
			transform.position = destinations[curDestinationIdx].transform.position;
		}
	}
	
	public override void OnMouseUp(){
	base.OnMouseUp();
		if(destinations.Length > 0){
			if(destinationSelection == DestinationSelection.Sequential){
				curDestinationIdx = (curDestinationIdx + 1)%destinations.Length;
			}else if(destinationSelection == DestinationSelection.Random){
				// With two or more markers, a random pick never repeats the current one: with 3
				// markers and current index 1, a draw of 1 becomes 2.
				int newIdx = Random.Range (0,destinations.Length);
				if(curDestinationIdx == newIdx ){
					curDestinationIdx = (newIdx+1)% destinations.Length;
				}else {
					curDestinationIdx = newIdx;
				}
			}
			MoveTo(destinations[curDestinationIdx].transform.position);
		}
	}
	
	public void MoveTo(Vector3 _destination){
		if(Vector3.Distance(transform.position,_destination) == 0) // already there: no trip
			return;
		destination = _destination;
		isMoving = true;
		straightDist = Vector3.Distance(transform.position,_destination);
		straightDir = _destination - transform.position;
		straightDir = straightDir / straightDist;
		
		straightPos = transform.position;
		curStraightDist = 0;
		
		straightTime = straightDist / maxSpeed;
		curTime = 0;
		
		if(animator != null){
			animator.SetBool("Moving",true);
		}
	}
}
