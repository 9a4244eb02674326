/*
 * Makes a light flicker by moving its intensity a random step each frame, always clamped between
 * FlikrMin and FlikrMax.
 */
using UnityEngine;

public class LightFlickr : MonoBehaviour {

	//Range of light intensity
	public float FlikrMin = 0.4f;
	public float FlikrMax = 4.0f;
	public float FlikrSpeed = 15.0f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		//random change of light intensity
		var FlikrNum = Random.Range(-FlikrSpeed, FlikrSpeed);

		// At 60 fps with FlikrSpeed 15, one step is at most 15 × 0.0167 × 15 × 0.01 ≈ 0.0375.
		light.intensity += FlikrNum * Time.deltaTime * FlikrSpeed *0.01f;

		if(light.intensity > FlikrMax){
			light.intensity = FlikrMax;
		}
		
		if(light.intensity < FlikrMin){
			light.intensity = FlikrMin;
		}
	}
}
