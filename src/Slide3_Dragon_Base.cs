/*
 * Keeps one of three dragons in front. Activate_Dragon sends any dragon in state 2 through Exit
 * back to state 0. Then, 0.8 seconds later, Update plays Enter on the chosen dragon and sets it to
 * state 2. State 4 marks that pending entry, and Start begins with the second dragon.
 */
using UnityEngine;

public class Slide3_Dragon_Base : MonoBehaviour
{
	public Slide3_Dragon oDragon1;
	public Slide3_Dragon oDragon2;
	public Slide3_Dragon oDragon3;
	public Slide3_Dragon ActiveDragon;	
	
	public Animator Anim1;
	public Animator Anim2;
	public Animator Anim3;	
	public Animator AnimActive;	
	
	public float timoti;
	public int state;
	
	// Use this for initialization
	void Start ()
	{
		
Anim1 = oDragon1.GetComponent<Animator>();
Anim2 = oDragon2.GetComponent<Animator>();
Anim3 = oDragon3.GetComponent<Animator>();

Activate_Dragon(oDragon2);

	}
	
	// Update is called once per frame
	void Update ()
	{
		
		timoti += Time.deltaTime;
		// Activate_Dragon resets timoti to 0, so the delay counts from the latest request. A new
		// request before 0.8 seconds replaces the pending dragon.
		if(state == 4 && timoti > 0.8f)
		{
			ActiveDragon.GetComponent<Animator>().Play("Enter");
			ActiveDragon.state = 2;
			
			state = 0;
		}

	}
	
	public void Activate_Dragon(Slide3_Dragon _dragon)
	{
		
		
		ActiveDragon = _dragon;
		timoti = 0;
		state = 4;
		

		if(oDragon1.state == 2)
		{
			oDragon1.GetComponent<Animator>().Play("Exit");
			oDragon1.FX_Own.particleSystem.Stop();
			oDragon1.FX_Own.particleSystem.Clear();
			oDragon1.state = 0;
		}

		if(oDragon2.state == 2)
		{
			oDragon2.GetComponent<Animator>().Play("Exit");
			oDragon2.FX_Own.particleSystem.Stop();
			oDragon2.FX_Own.particleSystem.Clear();
			oDragon2.state = 0;	
		}

		if(oDragon3.state == 2)
		{
			oDragon3.GetComponent<Animator>().Play("Exit");
			oDragon3.FX_Own.particleSystem.Stop();
			oDragon3.FX_Own.particleSystem.Clear();
			oDragon3.state = 0;	
		}		
	}
}
