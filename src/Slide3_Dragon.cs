/*
 * A clickable dragon, one of three coordinated by Slide3_Dragon_Base. The first click for this
 * asset awards a star. Then state 0 asks the base to make this the active dragon and plays the
 * down-up sound, while state 2 plays Pressed with its effect and sound. The base writes state: 2
 * after Enter, 0 after Exit.
 */
using UnityEngine;

public class Slide3_Dragon: PageInteractive
{
	public int state;
	public Slide3_Dragon_Base _parent;
	
	public GameObject Dragon_down_up;
	
	private main _main;

	/// <summary>
	/// The coordinator is found by the scene name Dragon_Gameplay in Awake, so the link exists
	/// before any Start or click uses it.
	/// </summary>
	public override void Awake()
	{
		GameObject _gameplay = GameObject.Find("Dragon_Gameplay");
		_parent = (Slide3_Dragon_Base) _gameplay.GetComponent("Slide3_Dragon_Base");		
	}
	
	// Use this for initialization
	public override void Start ()
	{
		GameObject m = GameObject.Find("start_point");
		_main = (main) m.GetComponent("main");
		
		// The ID returned by main is the key under which the star-earned flag is stored.
		PageAssetID = _main.registerPageAsset(this.gameObject);
		
		animator = gameObject.GetComponent<Animator>();	
		
		
		animationPlayed = false;
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		if(activated == false)
			return;

		// This is an idle hint: while the dragon is untouched, the sign effect plays, and the
		// interval is re-rolled to 3–9 seconds after each check.
		FxSignTime += Time.deltaTime;
		if(FX_Sign && FxSignTime > TimetoSign)
		{
			if(bTouched == false)
				FX_Sign.particleSystem.Play();
			FxSignTime = 0;
			TimetoSign = Random.Range(3f, 9f);
		}

	}
	
	public override void Activate (bool _activate)
	{
		activated = _activate;
		
		if(_activate == true)
		{
			time = 0;
			
			if(animator)
				animator.enabled = true;
			
			animationPlayed = false;
			
			if(rigidbody)
			{
				rigidbody.isKinematic = false;
				rigidbody.WakeUp();
			}
			
			if(collider)
				collider.enabled = true;
			
			if(animation != null)
				animation.Rewind();
		}
		else
		{
			if(rigidbody)
				rigidbody.isKinematic = true;
			
			if(collider)
				collider.enabled = false;
			
			if(animator)
				animator.enabled = false;
		}
	}

	public override void OnMouseUp()
	{
		
		
		// Stars are tracked per asset ID in main, so later clicks on this dragon only play the
		// interactive effect.
		if(_main.GetPageAssetStarEarned(PageAssetID) == false)
		{
			//Estrella
			if(Fx_Star)
			{
				Fx_Star.particleSystem.Play();
			}
			
			GetPage()._main.Score ++ ;
			GameObject _starCounter = GameObject.Find("Stars_Counter");
			_starCounter.guiText.text = GetPage()._main.Score.ToString();	
			GameObject _star = GameObject.Find("StarGuiTexture");
			_star.GetComponent<Animator>().Play("StarCounter");
			_main.SetPageAssetStarEarned(PageAssetID);
			
		}
		else
		{
			if(Fx_Interactive)
			Fx_Interactive.particleSystem.Play();
		}
		 
		
		
		// States 1, 3 and 4 do nothing beyond the star logic above.
		switch(state)
		{
			case 0:
			{
				_parent.Activate_Dragon(this);
				
					if(Dragon_down_up)
					{
					 Dragon_down_up.audio.Play();
					}
				
				break;
			}
			case 1:
			{
				break;
			}
			case 2:
			{
				animator.Play("Pressed");
				
				if(FX_Own != null)
				FX_Own.particleSystem.Play();
				
				if(audio != null)
				audio.Play();
				
				break;
			}
			case 3:
			{
				break;
			}
			case 4:
			{
				break;
			}
			
			
		}
		
	}
	


}
