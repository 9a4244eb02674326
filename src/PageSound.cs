/*
 * Plays one narration clip for the page, chosen by the shared PageText.language, once a set delay
 * has passed since activation. The clip is picked in Start and again on each activation, so a
 * language change between visits takes effect. Deactivation stops playback and clears the timer
 * and the launched flag, so the next activation plays the clip again.
 */
using UnityEngine;

public class PageSound : PageAsset
{
	// Vocal Files
	public AudioClip SpanishClip;
	public AudioClip CatalanClip;
	public AudioClip EnglishClip;	
	public AudioClip FrenchClip;	
	public AudioClip ItalianClip;
	public AudioClip	GermanClip;

	public float Delay;
	private bool launched;

	void Awake ()
	{
		
	}
	
	// Use this for initialization
	void Start ()
	{
		base.Start();
		
		switch (PageText.language)
		{
			case PageText.Language.English:
			{	
				audio.clip = EnglishClip;
				break;
			}
			case PageText.Language.Spanish:
			{	
				audio.clip = SpanishClip;
				break;
			}
			case PageText.Language.Catalan:
			{	
				audio.clip = CatalanClip;
				break;
			}
			case PageText.Language.French:
			{	
				audio.clip = FrenchClip;
				break;
			}

			case PageText.Language.Italian:
			{	
				audio.clip = ItalianClip;
				break;
			}

			case PageText.Language.German:
			{	
				audio.clip = GermanClip;
				break;
			}
		}
	
	}	
	
	
	// Update is called once per frame
	void Update ()
	{
		
		base.Update ();		

		// The launched flag makes this fire once per activation. With Delay 2, Play runs on the
		// first frame where time passes 2 and not again until Activate(false) clears the flag.
		if(time>Delay && launched == false)
		{
			audio.Play();
			launched = true;
		}		
	}
	
	public override void Activate(bool _activate)
	{
		base.Activate(_activate);
		
		if(_activate == false)
		{
			launched = false;
			time = 0;
			audio.Stop();		
		}
		else
		{
			switch (PageText.language)
			{
			case PageText.Language.English:
			{	
				audio.clip = EnglishClip;
				break;
			}
			case PageText.Language.Spanish:
			{	
				audio.clip = SpanishClip;
				break;
			}
			case PageText.Language.Catalan:
			{	
				audio.clip = CatalanClip;
				break;
			}
			case PageText.Language.French:
			{	
				audio.clip = FrenchClip;
				break;
			}

			case PageText.Language.Italian:
			{	
				audio.clip = ItalianClip;
				break;
			}

			case PageText.Language.German:
			{	
				audio.clip = GermanClip;
				break;
			}

			}
		}
	}
}
