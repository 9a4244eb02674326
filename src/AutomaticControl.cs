/*
 * Simulates taps on up to nine page objects by calling each one's OnMouseUp in a fixed order as
 * one elapsed-time counter passes each object's threshold. Update adds frame time to timer, and
 * currentObject steps from 0 to 9 so each object fires once, only after the one before it.
 */
using UnityEngine;

public class AutomaticControl : MonoBehaviour {
	
	public PageInteractive Object1;
	public PageInteractive Object2;
	public PageInteractive Object3;
	public PageInteractive Object4;
	public PageInteractive Object5;
	public PageInteractive Object6;
	public PageInteractive Object7;
	public PageInteractive Object8;
	public PageInteractive Object9;
	
	/// <summary>
	/// Seconds since Start. It is never reset afterwards, so each ObjectNDuration is a total time
	/// since Start, not a gap after the previous tap.
	/// </summary>
	public float timer;
	
	public int currentObject;
	
	//set the time at which each object is touched.
	public float Object1Duration = 1.5f;
	public float Object2Duration = 1.5f;
	public float Object3Duration = 1.5f;
	public float Object4Duration = 1.5f;
	public float Object5Duration = 1.5f;
	public float Object6Duration = 1.5f;
	public float Object7Duration = 1.5f;
	public float Object8Duration = 1.5f;
	public float Object9Duration = 1.5f;
	
	// Use this for initialization
	void Start () {
		// Restarting the sequence only happens here.
		timer = 0;
		currentObject = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		timer += Time.deltaTime;
		// Each check reads currentObject after the previous branch may have changed it, so several
		// taps can happen in one frame. With every duration left at 1.5, the first frame where
		// timer passes 1.5 calls all nine in order. Once currentObject is 9 no branch matches.
		if (timer > Object1Duration && currentObject == 0) {
			currentObject = 1;
			Object1.OnMouseUp();
		}
		if (timer > Object2Duration && currentObject == 1) {
			currentObject = 2;
			Object2.OnMouseUp();
		}
		if (timer > Object3Duration && currentObject == 2) {
			currentObject = 3;
			Object3.OnMouseUp();
		}
		if (timer > Object4Duration && currentObject == 3) {
			currentObject = 4;
			Object4.OnMouseUp();
		}
		if (timer > Object5Duration && currentObject == 4) {
			currentObject = 5;
			Object5.OnMouseUp();
		}
		if (timer > Object6Duration && currentObject == 5) {
			currentObject = 6;
			Object6.OnMouseUp();
		}
		if (timer > Object7Duration && currentObject == 6) {
			currentObject = 7;
			Object7.OnMouseUp();

		}
		if (timer > Object8Duration && currentObject == 7) {
			currentObject = 8;
			Object8.OnMouseUp();
		}
		if (timer > Object9Duration && currentObject == 8) {
			currentObject = 9;
			Object9.OnMouseUp();
		}
	}
}
