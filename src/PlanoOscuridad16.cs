/*
 * Drives a darkening plane over a two-step slide. In SlideState 0, each of five on/off elements
 * that has been switched off adds its force to a target alpha, and the plane's alpha eases toward
 * that target. Once all five are off, it moves to SlideState 1: it swaps the first text for the
 * second and third, hides the star counter and starts falling stars. In state 1 the counter sits
 * at (0.5, 0.35) of the screen and fades in with text3. Activate puts everything back to state 0.
 */
using UnityEngine;

public class PlanoOscuridad16 : PageAsset

{
public PageOnOff Element1;
/// <summary>
/// This is the amount added to the target alpha while Element1 is off, and the other force fields
/// work the same way for their elements.
/// </summary>
public float Elemente1Force;
public PageOnOff Element2;
public float Elemente2Force;
public PageOnOff Element3;
public float Elemente3Force;
public PageOnOff Element4;
public float Elemente4Force;
public PageOnOff Element5;
public float Elemente5Force;
/// <summary>
/// The target alpha is rebuilt from 0 every frame in state 0 and set to 1 on entering state 1.
/// </summary>
public float PlaneAlpha;
/// <summary>
/// This is the alpha actually written to the material each active frame, and it moves toward
/// PlaneAlpha at a fixed rate per second instead of jumping.
/// </summary>
public float CurrentPlaneAlpha;

/// <summary>
/// It is 0 while the elements are being switched off and 1 once all five are off; Update handles no
/// other value.
/// </summary>
public int SlideState;
public PageText text1;
public PageText text2;
public PageText text3;
public GameObject StarsFallingFX;



	// Use this for initialization
	void Start ()
	{
		base.Start ();
		
		// The third text starts hidden and unclickable until the transition to state 1.
		text3.enabled = false;
		text3.collider.enabled = false;
	}
	
	public override void Activate(bool _activate)
	{
		base.Activate (_activate);
		
		if(_activate == true)
		{	
				SlideState = 0;
				
				text1.enabled = true;
				
				text3.enabled = false;
				text3.collider.enabled = false;
	
				// All five elements are flagged on, so the target alpha starts at 0. Element2
				// plays InitialState rather than On.
				Element1.StateOn = true;Element1.animator.Play("On");
				Element2.StateOn = true;Element2.animator.Play("InitialState");
				Element3.StateOn = true;Element3.animator.Play("On");				
				Element4.StateOn = true;Element4.animator.Play("On");				
				Element5.StateOn = true;Element5.animator.Play("On");					

				CurrentPlaneAlpha = 0;
				
				// Both objects are found by name, so the scene must contain StarGuiTexture and
				// Stars_Counter or the next access throws.
				GameObject _star = GameObject.Find("StarGuiTexture");
				_star.guiTexture.enabled = true;
				GameObject _starCounter = GameObject.Find("Stars_Counter");
				_starCounter.guiText.enabled = true;
				
				// This object's own collider stays off until the transition to state 1 turns it
				// on.
				collider.enabled = false;
				
				// Page navigation is shown during state 0 and hidden when state 1 begins.
				this.GetPage().Forward_GAO.SetActive(true);
				this.GetPage().BackWard_GAO.SetActive(true);
				
		}
		else
		{
			    //Stars_Counter
			    GameObject _star = GameObject.Find("StarGuiTexture");
				// Deactivation puts the counter back at its corner position at full opacity,
				// undoing what state 1 did.
				_star.transform.position = new Vector3(0.05f, 0.92f, 0f);
				_star.guiTexture.color = new Color(_star.guiTexture.color.r, _star.guiTexture.color.g, _star.guiTexture.color.b, 1f);
				_star.guiTexture.enabled = true;
				GameObject _starCounter = GameObject.Find("Stars_Counter");
				_starCounter.transform.position = new Vector3(0.055f, 0.92f, 0f);
		        _starCounter.guiText.color = new Color(_starCounter.guiText.color.r, _starCounter.guiText.color.g, _starCounter.guiText.color.b, 1f);
		        _starCounter.guiText.enabled = true;
		        text3.enabled = false;
				text3.collider.enabled = false;
			
			
		}
		
		// This runs on both activation and deactivation, so the falling stars never carry over
		// between visits.
		if(StarsFallingFX && StarsFallingFX.particleSystem)
		{
			StarsFallingFX.particleSystem.Stop();
			StarsFallingFX.particleSystem.Clear();
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The base update is called before the activated check, so it runs even while this asset
		// is inactive.
		base.Update ();
		
		if(activated == false)
			return;
			
			
		switch (SlideState)
		{
			case 0: // Elementos en cascada
			{
				text2.enabled = false;
				text3.enabled = false;
				text3.collider.enabled = false;
				
				// Worked example: with every force 0.2 and only Elements 1 and 3 off, the target
				// becomes 0.4.
				PlaneAlpha = 0;
				
				if(Element1.StateOn == false)
				{
				 PlaneAlpha += Elemente1Force;
				}
				
				if(Element2.StateOn == false)
				{
				 PlaneAlpha += Elemente2Force;
				}
				
				if(Element3.StateOn == false)
				{
				 PlaneAlpha += Elemente3Force;
				}
				
				if(Element4.StateOn == false)
				{
				 PlaneAlpha += Elemente4Force;
				}
				
				if(Element5.StateOn == false)
				{
				 PlaneAlpha += Elemente5Force;
				}
				


				if(CurrentPlaneAlpha < PlaneAlpha)
				{
				 // At 0.5 per second, going from 0 to a target of 0.4 takes about 0.8 seconds.
				 CurrentPlaneAlpha += Time.deltaTime * 0.5f;
				}
				
				if(CurrentPlaneAlpha > PlaneAlpha)
				{
				 CurrentPlaneAlpha -= Time.deltaTime * 0.5f;
				}
				
				
				// Transition between first and second text (from the letter to the star)
				if(Element1.StateOn == false && Element2.StateOn == false && Element3.StateOn == false && Element4.StateOn == false && Element5.StateOn == false)
				{
				// Entering state 1 sets the target to full opacity, and the plane then eases there
				// at the slower state-1 rate.
				PlaneAlpha = 1;
				SlideState = 1;
				text1.enabled = false;
				text2.enabled = true;
				
				text3.enabled = true;
				text3.collider.enabled = true;
				
				
				collider.enabled = true;
				
				//texture star white.. invisible during the first text
				GameObject _star = GameObject.Find("StarGuiTexture");
				// The counter is made transparent and hidden here, and state 1 fades it back in
				// with text3's alpha.
				_star.guiTexture.color = new Color(_star.guiTexture.color.r, _star.guiTexture.color.g, _star.guiTexture.color.b, 0f);
				_star.guiTexture.enabled = false;
				GameObject _starCounter = GameObject.Find("Stars_Counter");
				_starCounter.guiText.color = new Color(_starCounter.guiText.color.r, _starCounter.guiText.color.g, _starCounter.guiText.color.b, 0f);
				_starCounter.guiText.enabled = false;
				
				
				// Resetting text3's alpha to 0 makes the counter's fade in state 1 start from
				// nothing.
				text3.alpha = 0;
				
				
				if(StarsFallingFX && StarsFallingFX.particleSystem)
				{
					StarsFallingFX.particleSystem.Play();
				}
				
				this.GetPage().Forward_GAO.SetActive(false);
				this.GetPage().BackWard_GAO.SetActive(false);
				}

			break;
			}	
			

			case 1: // Del texto 1 al 2
			{
				//show the star texture and the counter showng the stars
				GameObject _star = GameObject.Find("StarGuiTexture");
				_star.transform.position = new Vector3(0.5f, 0.35f, 0f);
				// The counter's alpha tracks text3's fade-in, so both appear together.
				_star.guiTexture.color = new Color(_star.guiTexture.color.r, _star.guiTexture.color.g, _star.guiTexture.color.b, text3.alpha);
				_star.guiTexture.enabled = true;
				GameObject _starCounter = GameObject.Find("Stars_Counter");
				_starCounter.transform.position = new Vector3(0.503f, 0.35f, 0f);
		        _starCounter.guiText.color = new Color(_starCounter.guiText.color.r, _starCounter.guiText.color.g, _starCounter.guiText.color.b, text3.alpha);
		        _starCounter.guiText.enabled = true;
		        
				text3.enabled = true;
				text3.collider.enabled = true;
				
				//activate the description text
				PageText DescriptionFrase = (PageText)text3.GetComponent("PageText");
				// The activated flag is set every frame, which keeps this PageText drawing even
				// after its own OnGUI turns activated off when textDuration runs out.
				DescriptionFrase.activated = true;
					
			if(CurrentPlaneAlpha < PlaneAlpha)
				{
				 // State 1 uses a slower rate: from 0.4 to 1 takes 3 seconds at 0.2 per second.
				 CurrentPlaneAlpha += Time.deltaTime * 0.2f;
				}
				
				if(CurrentPlaneAlpha > PlaneAlpha)
				{
				 CurrentPlaneAlpha -= Time.deltaTime * 0.2f;
				}



			break;
			}			
			
			
			
			

		}
			
			// Only the alpha channel of the material colour changes, and RGB is kept as it is.
			renderer.material.color = new Color(renderer.material.color.r,renderer.material.color.g ,renderer.material.color.b ,CurrentPlaneAlpha);
			
	}
}
