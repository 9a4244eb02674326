/*
 * Runs one slide of a presentation through a state machine: Activate puts the page into FadeIn,
 * Update moves it to Active or Presentation, and the GoTo methods switch it to FadeOut, after
 * which the page turns itself off and activates TargetPage. Fading works by changing the alpha of
 * a full-screen quad, built in Awake under the page's camera, from the seconds counted in
 * LateUpdate. Navigation shares static state on main (currentSlide, LevelLoaded) with every other
 * page. A GoTo call loads the destination scene additively unless it is flagged as loaded; FadeOut
 * then waits for that load, finds the target slide object by name and destroys the slide being
 * left. Activate(true) uses the music managers looked up in Start, so it must run after Start.
 */
using UnityEngine;
using System;

//this class represents a generic page (slide), with its fading, navigation, buttons and sounds

public class GenericPage : MonoBehaviour 
{
	
	public int SlideId;
	/// <summary>
	/// Gates Update and the time counter in LateUpdate; only Activate changes it.
	/// </summary>
	[HideInInspector] public bool activated;		//whether or not the item is shown
	[HideInInspector] public PageState state; 		//the current page state
	/// <summary>
	/// Seconds since activation or since the last navigation call. FadeIn, FadeOut and the
	/// Slide_Duration check all read it, and FadeOut holds it at 0 while a level is still loading.
	/// </summary>
	[HideInInspector] public float time = 0;
	[HideInInspector] public float currentFade;
	/// <summary>
	/// When coming from menus, FadeOut overwrites this with the SlideN object that matches
	/// main.currentSlide before copying it into TargetPage.
	/// </summary>
	public GenericPage nextPage = null;  		//a page reference to simulate links
	public GenericPage previousPage = null;  		//a page reference to simulate links
	/// <summary>
	/// The two quads are created only when coming from menus and sit at mirrored x offsets on
	/// either side of the camera.
	/// </summary>
	private GameObject BlackQuad_left;
	private GameObject BlackQuad_right;
	
	//A reference to main , to change the current slide
	[HideInInspector] public main _main;
	/// <summary>
	/// Checked only in the Active state, and only when automatic play is on and the page is reached
	/// from menus; once time passes it, GoToNextPage runs.
	/// </summary>
	public float Slide_Duration=5f;
	public float FadeInTime=1f; // default fade times
	public float FadeOutTime=1f;
	
	/// <summary>
	/// Assigned to the quad on activation (alpha 0) and by GoToNextPage (alpha 255). The fade
	/// methods then overwrite only the alpha each frame, so only the RGB part of these colours
	/// lasts.
	/// </summary>
	public Color32 FadeInColor = new Color32(255, 171, 71, 0);
	public Color32 FadeOutColor = new Color32(255, 171, 71, 255);
	/// <summary>
	/// Particle effect started during FadeOut. When the switch finishes, the playing instance moves
	/// to the target page's camera and a fresh copy stays on this page.
	/// </summary>
	public GameObject TransitionFX;
	
	[HideInInspector] public GameObject GAO_Transition;
	public bool MainMenuPage = false;
	[HideInInspector] public GameObject SoundHolder;
	[HideInInspector] public float Transition_alpha = 0;
	/// <summary>
	/// The page activated when FadeOut completes; if it is null, this page just becomes Inactive
	/// and no other page starts.
	/// </summary>
	[HideInInspector] public GenericPage TargetPage;
	
	
	/// <summary>
	/// Read in Awake to create the prefabs, and read again in RecolocateButtons to decide which
	/// buttons to position.
	/// </summary>
	public bool AddForwardButton = false;
	public bool AddBackwardButton = false;
	public bool AddPauseButton = false;
	public bool AddSleepButton = false;
	
	public bool MusicChange=false;
	public AudioClip MusicTrack;
	public AudioClip AmbientSound;
	public float AmbientVolume=1f;
	AudioSource audioSource;
	[HideInInspector]
	private MusicManager _MusicManager;
	[HideInInspector]
	private MusicManager _AudioListener;
	[HideInInspector] public GameObject Forward_GAO;
	[HideInInspector] public GameObject BackWard_GAO;
	[HideInInspector] public GameObject Pause_Gao;
	[HideInInspector] public GameObject LoadingIconGao;
	/// <summary>
	/// Scene index of the slide being left, recorded by each GoTo method. FadeOut destroys the
	/// matching SlideN object unless the value is 1.
	/// </summary>
	[HideInInspector] public int PreviousSlideToRemove=0;
	
	/// <summary>
	/// Grows only in Active or Presentation while automatic play is on. Interactive i fires once
	/// the timer passes (i+1)*TimeBeetweenInteractives, so with 3 s the clicks come at 3, 6 and 9
	/// s.
	/// </summary>
	private float InteractivesTimer=0;  // For the interactive Timer feature
	public float TimeBeetweenInteractives=3f;  // For the interactive Timer feature
	public int currentInteractive = 0;  // For the interactive Timer feature
	public PageInteractive[] interactiveList; // For the interactive Timer feature
	/// <summary>
	/// Set by the GoTo methods only when they start a load; FadeOut holds the fade until it reports
	/// isDone.
	/// </summary>
	public AsyncOperation async; // The asynchronous level load in progress
	void Awake()
	{
		// Each parenting step below depends on GetCamera finding a Camera on a child PageAsset.
		CreateTransitionPlane();
		if(LoadingPage.comingFromMenus)
		{
			BlackQuad_left = (GameObject)Instantiate(Resources.Load("BlackQuad"));
			BlackQuad_left.transform.parent = GetCamera().transform;
			BlackQuad_left.transform.localPosition = new Vector3(-5.214f,-0.117f,7.531f);
			BlackQuad_right = (GameObject)Instantiate(Resources.Load("BlackQuad"));
			BlackQuad_right.transform.parent = GetCamera().transform;
			BlackQuad_right.transform.localPosition = new Vector3(5.214f,-0.117f,7.531f);
		}
		
		if(AddForwardButton)
		{
			Forward_GAO = (GameObject)Instantiate(Resources.Load("ArrowRightButtonHolder"));
			Forward_GAO.transform.parent = GetCamera().transform;
		}
		
		// The sleep button reuses the Forward_GAO slot and turns AddForwardButton on, so
		// RecolocateButtons and the pause methods treat it as the forward button.
		if(AddSleepButton) // Sleep button
		{
			Forward_GAO = (GameObject)Instantiate(Resources.Load("SleepButtonHolder"));
			Forward_GAO.transform.parent = GetCamera().transform;
			AddForwardButton=true;
		}
		
		if(AddBackwardButton)
		{
			// The left-arrow prefab depends on whether the page was reached from menus.
			if(LoadingPage.comingFromMenus)
				BackWard_GAO = (GameObject)Instantiate(Resources.Load("ArrowLeftButtonHolder"));
			else 
				BackWard_GAO = (GameObject)Instantiate(Resources.Load("ArrowLeftButtonMenu"));
			BackWard_GAO.transform.parent = GetCamera().transform;
		}
		if(AddPauseButton)
		{
			Pause_Gao = (GameObject)Instantiate(Resources.Load("PauseButtonHolder"));
			Pause_Gao.transform.parent = GetCamera().transform;
		}
		// Found by name; the GoTo methods show or hide its renderer, and FadeOut parks it at the
		// forward button's position.
		LoadingIconGao = GameObject.Find("LoadingIcon");
		
		// An extra audio source under the camera whose volume follows 1 - currentFade in both
		// fades; it is stopped when the fade-out completes.
		SoundHolder = new GameObject();
		SoundHolder.AddComponent("AudioSource");
		SoundHolder.transform.parent=GetCamera().transform;
		SoundHolder.transform.localPosition = new Vector3(0, 0, -1);
		SoundHolder.AddComponent<PageAsset>();
	}
	
	
	void Start()
	{
		// Every page starts switched off and waits for Activate(true), whether from main or from
		// another page's FadeOut.
		Activate(false);
		
		// The ambient track loops with linear rolloff. `audio` here is the AudioSource just added,
		// and Activate plays and stops it.
		if (AmbientSound){
			audioSource = gameObject.AddComponent<AudioSource>(); 
			audioSource.clip = AmbientSound;
			audio.loop = true;
			audio.rolloffMode = AudioRolloffMode.Linear;
			audio.volume = AmbientVolume;
		}
		// Shared scene objects are looked up by exact name, so each of these three objects must
		// exist in the loaded scenes.
		GameObject go = GameObject.Find("start_point");
		_main = go.GetComponent("main") as main;
		GameObject M_holder = GameObject.Find("Music_Holder");
		_MusicManager = M_holder.GetComponent<MusicManager>();
		GameObject A_listener = GameObject.Find("Audio_listener");
		_AudioListener = A_listener.GetComponent<MusicManager>();
		
		
		// Makes the quad fully opaque while the page is inactive; FadeIn then lowers the alpha.
		Transition_alpha=1f;
		state = PageState.Inactive; // The page starts inactive
		GAO_Transition.renderer.material.color = new Color(GAO_Transition.renderer.material.color.r, 
		                                                   GAO_Transition.renderer.material.color.g, 
		                                                   GAO_Transition.renderer.material.color.b, 
		                                                   Transition_alpha); 
		
	}
	
	/*
	 * Updates the page state machine
	 */
	void Update()
	{
		//if we are not activated, thsi page logic shouldn't run
		if(!activated)
			return;
		switch(state)
		{
		case PageState.Inactive:
			break;
		case PageState.FadeIn:
			// FadeIn returns true on the first frame its alpha drops below 0.
			if(FadeIn())
			{
				
				// While the camera's own animation plays, the page waits in Presentation, and
				// automatic slide advance is held off until the animation stops.
				if(GetCamera().animation && GetCamera().animation.isPlaying) // if the preapertion animation is played we enter 
					state = PageState.Presentation;
				else 
					state = PageState.Active;
			}
			break;
		case PageState.Active:
			if(GetCamera().animation && GetCamera().animation.isPlaying)
				state = PageState.Presentation;
			
			// Auto-advance needs all three conditions; time keeps growing, but after GoToNextPage
			// the state is FadeOut, so this check runs only once.
			if(time > Slide_Duration && main.PlayAutomatic && LoadingPage.comingFromMenus)
				GoToNextPage();
			
			// Same automatic-interactive step as in Presentation; each interactive is fired by
			// calling its OnMouseUp as if it had been clicked.
			if(currentInteractive < interactiveList.Length && main.PlayAutomatic)
			{
				InteractivesTimer += Time.deltaTime;
				if(InteractivesTimer > (currentInteractive+1)*TimeBeetweenInteractives)
				{
					interactiveList[currentInteractive].OnMouseUp();
					currentInteractive ++;
				}
			}
			break;
		case PageState.FadeOut:
			// FadeOut returns true only when the alpha has passed 1 and any pending load is done.
			if(FadeOut())
			{
				if(TargetPage != null)
				{
					// This page is turned off before the target is turned on, so both pages are
					// never active in the same frame. The target's alpha is then set to 1 so its
					// FadeIn starts from opaque.
					Activate(false);
					TargetPage.Activate(true);
					TargetPage.Transition_alpha = 1f;
					TargetPage.GAO_Transition.renderer.material.color = TargetPage.FadeInColor;
					
					// Tells main which page is current, so that calls such as the pause menu reach
					// the new page.
					_main.UpdateCurrentPage(TargetPage);
					
					// The effect is cloned at the same world pose. The references are swapped, so
					// the clone stays under this camera while the still-playing original moves to
					// the target camera at its previous local position.
					if(TransitionFX) // if we have Transitution FX let's parent to the next camera
					{
						Vector3 originalPosition = TransitionFX.transform.localPosition;
						GameObject _FX = Instantiate(TransitionFX,TransitionFX.transform.position,TransitionFX.transform.rotation) as GameObject;
						GameObject oldFX = TransitionFX;
						TransitionFX = _FX;
						_FX = oldFX;
						TransitionFX.transform.parent = GetCamera().transform;
						_FX.transform.parent = TargetPage.GetCamera().transform;
						_FX.transform.localPosition=originalPosition;
						
					}
				}
				
				// Activate(false) already set Inactive when TargetPage existed; this line covers
				// the case where TargetPage is null.
				state = PageState.Inactive;
			}
			break;
		case PageState.Pause:
			break;
		case PageState.Presentation:
			if(!GetCamera().animation.isPlaying)
				state = PageState.Active;
			if(currentInteractive < interactiveList.Length && main.PlayAutomatic)
			{
				InteractivesTimer += Time.deltaTime;
				if(InteractivesTimer > (currentInteractive+1)*TimeBeetweenInteractives)
				{
					interactiveList[currentInteractive].OnMouseUp();
					currentInteractive ++;
				}
			}
			break;
		}
	}
	
	void LateUpdate()
	{
		// Counting in LateUpdate means Update in a given frame reads the time from before that
		// frame's delta.
		if(activated)
			time += Time.deltaTime;
	}
	
	/**
         * Makes the page active or inactive, activates its assets, 
         * restarts its time and sets the state to fade in or inactive.
         * */
	public void Activate(bool _activated)
	{
		
		activated = _activated;
		// Activating always starts with FadeIn; deactivating goes straight to Inactive with no
		// fade.
		state = _activated ? PageState.FadeIn : PageState.Inactive; // initialize the state of the page
		time=0;
		if(_activated){
			// Narrows the vertical field of view as the screen gets wider. At aspect 1.333 it
			// gives 40; at 1.778 it gives 40 - 0.445*11.26, about 35.
			GetCamera().fieldOfView=40f - ((GetCamera().aspect - 1.333f)*11.26f);
			RecolocateButtons();
			// Resetting both values makes the automatic interactives replay from the first one on
			// every visit.
			currentInteractive = 0; // Reset Interactives
			InteractivesTimer = 0;
			GAO_Transition.renderer.material.color = FadeInColor;
			time=0;
		}
		// Every PageAsset below this page, the camera's holder included, follows the page's
		// activation state.
		PageAsset[] assets = GetComponentsInChildren<PageAsset>();
		for(int i=0;i<assets.Length;i++)
		{
			assets[i].Activate(_activated); //activate all child pageassets
		}
		if( _activated)
		{
			if(AmbientSound) // same behaviour for ambient sounds
				audio.Play(); 
			_MusicManager.MoveToNewPage(this);
			_AudioListener.MoveToNewPage(this);
			// The clip changes only when it differs, so pages sharing a track keep it playing
			// without a restart.
			if(_MusicManager.audio.clip!=MusicTrack) // Sets new sound if necessary
				_MusicManager.ChangeAudioClip(MusicTrack);
			
		}
		else{
			if(AmbientSound && audio) // stop the ambient sound
				audio.Stop(); 
		}
	}
	
	
	/**
         * Moves the page forward, it triggers a fadeout.
         * */
	public void GoToNextPage()
	{
		// The scene at index currentSlide+1 is loaded additively unless it is flagged as loaded.
		// The flag is set at once, before loading ends, so a repeated call does not start a second
		// load.
		if(!main.LevelLoaded[main.currentSlide+1]) // if our level is not loaded
		{
			async = Application.LoadLevelAdditiveAsync(main.currentSlide+1); // Load it async
			main.LevelLoaded[main.currentSlide+1]=true; 
			LoadingIconGao.renderer.enabled=true; // Loading Visual Feedback
		}
		else
		{
			LoadingIconGao.renderer.enabled=false; // If we have it loaded pointless to show visual feedback
		}
		
		// The index is recorded before currentSlide moves, so FadeOut knows which SlideN object to
		// destroy.
		PreviousSlideToRemove = main.currentSlide; // This param is to tell which previous level to remove
		main.currentSlide++;
		state = PageState.FadeOut; // Action the slide action
		// Only forward navigation sets FadeOutColor; the other two GoTo methods fade with the
		// quad's current colour.
		GAO_Transition.renderer.material.color = FadeOutColor;
		// Restarting time makes the fade-out begin from alpha 0.
		time=0;
	}
	
	/**
         * Moves the page backwards, it triggers a fadeout.
         * */
	public void GoToPreviousPage()
	{
		// Mirror of GoToNextPage for scene index currentSlide-1.
		if(!main.LevelLoaded[main.currentSlide-1])
		{
			
			main.LevelLoaded[main.currentSlide-1]=true;
			async = Application.LoadLevelAdditiveAsync(main.currentSlide-1);
			LoadingIconGao.renderer.enabled=true;
		}
		else
		{
			LoadingIconGao.renderer.enabled=false;
		}
		
		PreviousSlideToRemove = main.currentSlide;
		main.currentSlide--;
		state = PageState.FadeOut;
		time=0;
	}
	/**
         * Moves to the page with the given index, it triggers a fadeout.
         * */
	public void GoToPageIndex(int _index)
	{
		// Same loading and fade-out steps as the other GoTo methods, but for any scene index
		// passed in.
		if(!main.LevelLoaded[_index])
		{
			async = Application.LoadLevelAdditiveAsync(_index);
			main.LevelLoaded[_index]=true;
			LoadingIconGao.renderer.enabled=true;
		}
		else
		{
			LoadingIconGao.renderer.enabled=false;
		}
		
		PreviousSlideToRemove = main.currentSlide;
		main.currentSlide = _index;
		state = PageState.FadeOut;
		time=0;
	}
	
	/**
         * Fades in the page by lowering the alpha of the transition plane over time
         * */
	public bool FadeIn()
	{
		// Alpha = 1 - time/FadeInTime. With FadeInTime 1 and time 0.5 it is 0.5, and it turns
		// negative, ending the fade, just after one second.
		currentFade = 1f - (1.0f - 0.0f) / FadeInTime * time; // We start with a full colour and fade transparency
		Transition_alpha = currentFade;
		GAO_Transition.renderer.material.color = new Color(GAO_Transition.renderer.material.color.r, 
		                                                   GAO_Transition.renderer.material.color.g, 
		                                                   GAO_Transition.renderer.material.color.b, 
		                                                   Transition_alpha); 
		// The page sound rises as the quad clears: volume 0 at alpha 1, and 1 at alpha 0.
		SoundHolder.audio.volume = 1f -currentFade;
		
		// Undoes the mute that the previous page's FadeOut applies when this page has MusicChange.
		if(MusicChange)
			_MusicManager.audio.mute = false; // Unmute the music muted for the music change
		
		if (Transition_alpha<0) {
			return true;	
		}
		return false; // False tells us that the fade is not done
		
	}
	/**
         * Fades out the page by raising the alpha of the transition plane over time
         * */
	public bool FadeOut()
	{
		// The loading icon moves onto this page's camera, at the forward button's position when
		// that button exists.
		if(!MainMenuPage) // If it's main menu we don't need backWard buttons 
		{
			LoadingIconGao.transform.parent = GetCamera().transform;
			if(Forward_GAO)
				LoadingIconGao.transform.localPosition = Forward_GAO.transform.localPosition;
			LoadingIconGao.transform.localScale = new Vector3(0.2f,0.2f,0.2f);
		}
		
		// Holding time at 0 while the level loads delays the whole fade until the load finishes.
		if(async!=null && !async.isDone) // wait while the level is still loading
		{
			time=0;
			return false;
		}
		
		if(TransitionFX)
		{
			// The effect starts only if it is not already playing, so it starts once per fade
			// rather than every frame.
			if(!TransitionFX.particleSystem.isPlaying)
			{	
				Vector3 originalPosition = new Vector3(-0.01f,0.157f,2.92f);
				TransitionFX.transform.parent = GetCamera().transform;
				TransitionFX.transform.localPosition = originalPosition;
				TransitionFX.particleSystem.Play();
				
				
				if(TransitionFX.audio)
				{
					if(!TransitionFX.audio.isPlaying)
					{
						TransitionFX.audio.enabled=true;
						TransitionFX.audio.Play();
					}
				}
				
			}
			
		}
		// Alpha = time/FadeOutTime, rising from 0. With FadeOutTime 1 it passes 1, ending the
		// fade, just after one second.
		currentFade = 1f/FadeOutTime*time; // In this case we start transparent and end fully opaque
		Transition_alpha = currentFade;
		
		GAO_Transition.renderer.material.color = new Color(GAO_Transition.renderer.material.color.r, 
		                                                   GAO_Transition.renderer.material.color.g, 
		                                                   GAO_Transition.renderer.material.color.b, 
		                                                   Transition_alpha); 
		SoundHolder.audio.volume = 1f -currentFade;
		
		//This line tries to fade pagetext objects audios
		PageText[] texts = GetComponentsInChildren<PageText>();
		// Voice audio on PageText children drops with the fade, to 2 percent of the remaining
		// level: at currentFade 0.5 the volume is 0.01.
		foreach (PageText t in texts)
			if(t.audio)
				t.audio.volume = (1f -currentFade) * 0.02f;
		
		//Find the next slide if comeing from Menus
		
		if(Transition_alpha > 1f)
		{
			// Don't go to next slide if level not loaded
			if(async==null || async.isDone){
				// The fade is complete here, and the code below picks the target page and removes
				// the old slide.
				SoundHolder.audio.Stop();
				
				if(LoadingPage.comingFromMenus)
				{
					if(!MainMenuPage) // Main menu is special case we don't need to find target page
					{
						// Maps currentSlide N to the object named "SlideN" for N from 1 to 14; any
						// other value leaves nextPage as it was.
						if(main.currentSlide == 1)
							nextPage = GameObject.Find("Slide1").GetComponent("GenericPage") as GenericPage;
						if(main.currentSlide == 2)
							nextPage = GameObject.Find("Slide2").GetComponent("GenericPage") as GenericPage;
						if(main.currentSlide == 3)
							nextPage = GameObject.Find("Slide3").GetComponent("GenericPage") as GenericPage;
						if(main.currentSlide == 4)
							nextPage = GameObject.Find("Slide4").GetComponent("GenericPage") as GenericPage;
						if(main.currentSlide == 5)
							nextPage = GameObject.Find("Slide5").GetComponent("GenericPage") as GenericPage;
						if(main.currentSlide == 6)
							nextPage = GameObject.Find("Slide6").GetComponent("GenericPage") as GenericPage;
						if(main.currentSlide == 7)
							nextPage = GameObject.Find("Slide7").GetComponent("GenericPage") as GenericPage;
						if(main.currentSlide == 8)
							nextPage = GameObject.Find("Slide8").GetComponent("GenericPage") as GenericPage;
						if(main.currentSlide == 9)
							nextPage = GameObject.Find("Slide9").GetComponent("GenericPage") as GenericPage;
						if(main.currentSlide == 10)
							nextPage = GameObject.Find("Slide10").GetComponent("GenericPage") as GenericPage;
						if(main.currentSlide == 11)
							nextPage = GameObject.Find("Slide11").GetComponent("GenericPage") as GenericPage;
						if(main.currentSlide == 12)
							nextPage = GameObject.Find("Slide12").GetComponent("GenericPage") as GenericPage;
						if(main.currentSlide == 13)
							nextPage = GameObject.Find("Slide13").GetComponent("GenericPage") as GenericPage;
						if(main.currentSlide == 14)
							nextPage = GameObject.Find("Slide14").GetComponent("GenericPage") as GenericPage;
						
						TargetPage = nextPage ;
					}
					
				}
				
				// The music is muted here, and the target page's FadeIn unmutes it.
				if(TargetPage !=null && TargetPage.MusicChange)
					_MusicManager.audio.mute = true; // if the nextpage has a music change mute music
				
				if(!MainMenuPage) // The main menu keeps its slides
				{
					// Slide1 is never destroyed. The loading icon and the pause menu are moved
					// under it first, and the touch effect moves to the target camera, so these
					// shared objects survive the slide's destruction.
					if(PreviousSlideToRemove != 1){
						
						LoadingIconGao.transform.parent = GameObject.Find("Slide1").transform;
						
						GameObject pauseMenu = _main.GetPauseMenu();
						pauseMenu.transform.parent = GameObject.Find("Slide1").transform;
						
						
						_main.TouchFXItem.transform.parent = TargetPage.GetCamera().transform;
						
						// Frees assets left without references by slides destroyed earlier.
						Resources.UnloadUnusedAssets();
						// Each destruction is delayed 0.5 s, after this page has already handed
						// over to TargetPage.
						if(PreviousSlideToRemove == 2)
							Destroy(GameObject.Find("Slide2"),0.5f);
						if(PreviousSlideToRemove == 3)
							Destroy(GameObject.Find("Slide3"),0.5f);
						if(PreviousSlideToRemove == 4)
							Destroy(GameObject.Find("Slide4"),0.5f);
						if(PreviousSlideToRemove == 5)
							Destroy(GameObject.Find("Slide5"),0.5f);
						if(PreviousSlideToRemove == 6)
							Destroy(GameObject.Find("Slide6"),0.5f);
						if(PreviousSlideToRemove == 7)
							Destroy(GameObject.Find("Slide7"),0.5f);
						if(PreviousSlideToRemove == 8)
							Destroy(GameObject.Find("Slide8"),0.5f);
						if(PreviousSlideToRemove == 9)
							Destroy(GameObject.Find("Slide9"),0.5f);
						if(PreviousSlideToRemove == 10)
							Destroy(GameObject.Find("Slide10"),0.5f);
						if(PreviousSlideToRemove == 11)
							Destroy(GameObject.Find("Slide11"),0.5f);
						if(PreviousSlideToRemove == 12)
							Destroy(GameObject.Find("Slide12"),0.5f);
						if(PreviousSlideToRemove == 13)
							Destroy(GameObject.Find("Slide13"),0.5f);
						if(PreviousSlideToRemove == 14)
							Destroy(GameObject.Find("Slide14"),0.5f);
						
						// Clearing the flag makes a later visit to this scene index load it again.
						main.LevelLoaded[PreviousSlideToRemove]=false; // This marks that level as unloaded
					}
					
				}
				return true;
			}
		}
		return false; //false tells us fade is not done
	}
	/**
         * Draws a simple frame to help pointing errors in the levels
         * */
	void OnDrawGizmos()
	{
		// Draws the camera's view bounds, 10 units deep, as a red rectangle in the editor.
		Vector3 bottomLeft = new Vector3();
		Vector3 topRight = new Vector3();
		GetFrame(out bottomLeft, out topRight, 10);
		
		Gizmos.color = Color.red;
		Gizmos.DrawLine( bottomLeft, new Vector3(bottomLeft.x, topRight.y,  bottomLeft.z));
		Gizmos.DrawLine( new Vector3(bottomLeft.x, topRight.y,  bottomLeft.z), topRight );
		Gizmos.DrawLine( topRight , new Vector3(topRight.x,  bottomLeft.y, bottomLeft.z));
		Gizmos.DrawLine( new Vector3(topRight.x,  bottomLeft.y, bottomLeft.z), bottomLeft);
	}
	
	/**
         * Retrieves the size of the frame in the default depth
         * */
	public void GetFrame(out Vector3 _bl, out Vector3 _tr)	
	{
		// Same as the overload below at a fixed depth of 20 units from the camera.
		float depth = 20; //default depth
		_bl = GetCamera().ViewportToWorldPoint( new Vector3(0, 0, depth));
		_tr =  GetCamera().ViewportToWorldPoint( new Vector3(1, 1, depth));
		
	}
	
	/**
         * Retrieves the size of the frame
         * */
	public void GetFrame(out Vector3 _bl, out Vector3 _tr, float _depth)
	{
		// The viewport corners (0,0) and (1,1) at the given distance from the camera give the
		// world-space bottom-left and top-right of the visible frame.
		_bl = GetCamera().ViewportToWorldPoint( new Vector3(0, 0, _depth));
		_tr =  GetCamera().ViewportToWorldPoint( new Vector3(1, 1, _depth));
	}
	
	/**
         * Retrieves the background asset, so we can scale it to fit the background
         * */
	public Transform GetBackground()
	{
		// Picks the PageAsset farthest behind the camera, measured as a world z difference. Since
		// the search starts at 0, assets at or in front of the camera's z are never picked, and
		// null is returned if none qualify.
		Transform background = null;
		float backgroundDepth = 0;
		PageAsset[] assets = GetComponentsInChildren<PageAsset>();
		foreach(PageAsset asset in assets)
		{
			float depth = asset.transform.position.z - GetCamera().transform.position.z;
			if(backgroundDepth < depth)
			{
				background = asset.transform;
				backgroundDepth = depth;
			}
		}
		return background;
	}
	/**
         * Searches for a camera
         * */
	public Camera GetCamera()
	{
		// Returns the first Camera on a child PageAsset in GetComponentsInChildren order, or null.
		// Each call scans the children again, and many methods call it several times per frame.
		Camera target = null;
		
		PageAsset[] assets = GetComponentsInChildren<PageAsset>();
		foreach(PageAsset asset in assets)
		{
			Camera camera = asset.GetComponent<Camera>();
			if(camera != null)
			{
				target = camera;
				break;
			}
		}
		
		return target;
	}
	
	/*Create a simple plane with width and height*/
	private Mesh CreateMesh(float width, float height)
	{
		// A quad with corners at (±width, ±height) and two triangles, 0-1-2 and 0-2-3. Called with
		// -1 and -1, every corner flips sign, giving a 2-by-2 unit square.
		Mesh m = new Mesh();
		m.name = "ScriptedMesh";
		m.vertices = new Vector3[] {
			new Vector3(-width, -height, 0.01f),
			new Vector3(width, -height, 0.01f),
			new Vector3(width, height, 0.01f),
			new Vector3(-width, height, 0.01f)
		};
		m.uv = new Vector2[] {
			new Vector2 (0, 0),
			new Vector2 (0, 1),
			new Vector2(1, 1),
			new Vector2 (1, 0)
		};
		m.triangles = new int[] { 0, 1, 2, 0, 2, 3};
		m.RecalculateNormals();
		
		return m;
	}
	
	//===============CREATE NEW PLANE FOR FADING PURPOSES===========
	private void CreateTransitionPlane()
	{
		// The quad uses a transparent shader and a 1x1 white texture, so the material colour alone
		// sets its tint and its alpha.
		GAO_Transition = new GameObject("GAO_Transition");
		MeshFilter filter = GAO_Transition.AddComponent(typeof(MeshFilter)) as MeshFilter;
		filter.mesh = CreateMesh( -1f , -1f);
		MeshRenderer renderer = GAO_Transition.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
		renderer.material.shader = Shader.Find("Transparent/Diffuse");
		
		//create texture
		
		Texture2D texture = new Texture2D(1, 1);
		texture.SetPixel( 0, 0, Color.white );
		texture.Apply();
		renderer.material.mainTexture = texture;
		
		//place it
		GAO_Transition.renderer.material.color = FadeInColor;
		
		// Placed 1 unit in front of the page's camera and turned 180 degrees about y, so it covers
		// the view.
		GAO_Transition.transform.parent = GetCamera().transform;
		GAO_Transition.transform.localPosition = new Vector3(0,0,1);
		GAO_Transition.transform.Rotate(0,180,0);
	}
	
	
	public void DisplayPauseMenu()
	{
		// Pause state makes Update do nothing, which stops fades, auto-advance and automatic
		// interactives.
		state = PageState.Pause;
		
		//Configure the state of the buttons
		if(main.PlayWithVoices)
		{
			GameObject VoiceIcon = GameObject.Find ("VoiceOnIcon");
			VoiceIcon.renderer.enabled = true;
			VoiceIcon = GameObject.Find ("VoiceOffIcon");
			VoiceIcon.renderer.enabled = false;
			
		}
		else
		{
			GameObject VoiceIcon = GameObject.Find ("VoiceOnIcon");
			VoiceIcon.renderer.enabled = false;
			VoiceIcon = GameObject.Find ("VoiceOffIcon");
			VoiceIcon.renderer.enabled = true;
		}
		
		if(main.PlayAutomatic)
		{
			GameObject AutoIcon = GameObject.Find ("AutoOnIcon");
			AutoIcon.renderer.enabled = true;
			AutoIcon = GameObject.Find ("AutoOffIcon");
			AutoIcon.renderer.enabled = false;
		}
		else
		{
			GameObject AutoIcon = GameObject.Find ("AutoOnIcon");
			AutoIcon.renderer.enabled = false;
			AutoIcon = GameObject.Find ("AutoOffIcon");
			AutoIcon.renderer.enabled = true;
		}
		
		
		// Music drops to 30 percent and HidePauseMenu divides by 0.30 to restore it, for example
		// 1.0 to 0.3 and back to 1.0. Calls must alternate, or each extra Display lowers the
		// volume again.
		_MusicManager.audio.volume = _MusicManager.audio.volume * 0.30f;
		
		
		// Multiplying each button's local z by 100 moves it far from the camera; HidePauseMenu
		// divides by 100 to bring it back.
		if(BackWard_GAO)
			BackWard_GAO.transform.localPosition = new Vector3(BackWard_GAO.transform.localPosition.x,BackWard_GAO.transform.localPosition.y,BackWard_GAO.transform.localPosition.z*100);
		if(Forward_GAO)
			Forward_GAO.transform.localPosition = new Vector3(Forward_GAO.transform.localPosition.x,Forward_GAO.transform.localPosition.y,Forward_GAO.transform.localPosition.z*100);
		if(Pause_Gao)
			Pause_Gao.transform.localPosition = new Vector3(Pause_Gao.transform.localPosition.x,Pause_Gao.transform.localPosition.y,Pause_Gao.transform.localPosition.z*100);
		
		
		// The shared pause menu from main is moved under this page's camera, 2.5 units in front of
		// it.
		GameObject go = _main.GetPauseMenu();
		
		GameObject _AnimObject =  _main.PauseMenu_AnimObject;
		Animator anim = _AnimObject.GetComponent("Animator") as Animator;
		anim.Play("PauseMenuAnim");
		
		go.transform.parent = GetCamera().transform;
		go.transform.localPosition = new Vector3(0f,0f,2.5f);
		
		//activate all pageassetss in pause menu
		PageAsset[] assets = go.GetComponentsInChildren<PageAsset>();
		for(int i=0;i<assets.Length;i++)
		{
			assets[i].Activate(true); //activate all child pageassets
		}
		
		// Check page voices for pausing
		PageText[] voices = GetComponentsInChildren<PageText>();
		foreach(PageText voice in voices)
			voice.PauseVoiceClip();
	}
	
	public void HidePauseMenu()
	{
		// Always returns to Active, even if the page was in Presentation before pausing.
		state= PageState.Active;
		
		_MusicManager.audio.volume = _MusicManager.audio.volume /0.30f;
		
		GameObject go = _main.GetPauseMenu();
		// The menu stays under the camera but is parked at this offset.
		go.transform.localPosition = new Vector3(0f,100f,12f);
		
		if(BackWard_GAO)
			BackWard_GAO.transform.localPosition = new Vector3(BackWard_GAO.transform.localPosition.x,BackWard_GAO.transform.localPosition.y,BackWard_GAO.transform.localPosition.z/100); 
		if(Forward_GAO)
			Forward_GAO.transform.localPosition = new Vector3(Forward_GAO.transform.localPosition.x,Forward_GAO.transform.localPosition.y,Forward_GAO.transform.localPosition.z/100);
		if(Pause_Gao)
			Pause_Gao.transform.localPosition = new Vector3(Pause_Gao.transform.localPosition.x,Pause_Gao.transform.localPosition.y,Pause_Gao.transform.localPosition.z/100);
		
		PageAsset[] assets = go.GetComponentsInChildren<PageAsset>();
		for(int i=0;i<assets.Length;i++)
		{
			assets[i].Activate(false); //deactivate all child pageassets
		}
		
		// Check page voices for resuming
		PageText[] voices = GetComponentsInChildren<PageText>();
		foreach(PageText voice in voices)
			voice.ResumeVoiceClip();
	}
	
	void RecolocateButtons()
	{
		// An aspect-ratio band sets default positions first. Exact screen resolutions checked
		// afterwards then overwrite those positions, because a later match wins.
		float aspect_value = GetCamera().aspect;	
		float res_width = Screen.width;
		float res_height = Screen.height;
		
		if( aspect_value >= 1.7f ){ // Aspect 16:9 and wider
			if(AddForwardButton)
				Forward_GAO.transform.localPosition = new Vector3(2f*1.02f,-1.1f,4f);
			if(AddBackwardButton)
				BackWard_GAO.transform.localPosition = new Vector3(-2f*1.02f,-1.1f,4f);
			if(AddPauseButton)
				Pause_Gao.transform.position = GetCamera().ScreenToWorldPoint( new Vector3 (Screen.width-35f,Screen.height-35f,4f));
		}
		else if(aspect_value >= 1.5f){
			if(AddForwardButton)
				Forward_GAO.transform.position = GetCamera().ScreenToWorldPoint( new Vector3 (Screen.width-50f,40f,3.5f));
			if(AddBackwardButton)
				BackWard_GAO.transform.position =GetCamera().ScreenToWorldPoint( new Vector3 (50f,40f,3.5f));
			if(AddPauseButton)
				Pause_Gao.transform.position =GetCamera().ScreenToWorldPoint( new Vector3 (Screen.width-30f,Screen.height-30f,3.5f));
		}
		else{
			if(AddForwardButton)
				Forward_GAO.transform.localPosition = new Vector3(2.05f,-1.4f,4.5f);
			if(AddBackwardButton)
				BackWard_GAO.transform.localPosition = new Vector3(-2.05f,-1.4f,4.5f);
			if(AddPauseButton)
				Pause_Gao.transform.position =GetCamera().ScreenToWorldPoint( new Vector3 (Screen.width-35f,Screen.height-35f,3.5f));
		}
		
		// Each exact-resolution block below replaces the band defaults with hand-set values for
		// that screen size.
		if (res_width==960 && res_height ==640) // iPhone & iPOD touch4
		{
			if(AddForwardButton)
				Forward_GAO.transform.position = GetCamera().ScreenToWorldPoint( new Vector3 (Screen.width-50f,40f,3.5f));
			if(AddBackwardButton)
				BackWard_GAO.transform.position =GetCamera().ScreenToWorldPoint( new Vector3 (50f,40f,3.5f));
			if(AddPauseButton)
				Pause_Gao.transform.position =GetCamera().ScreenToWorldPoint( new Vector3 (Screen.width-35f,Screen.height-35f,2.5f));
		}
		if(res_width==1136 && res_height ==640) // iPhone 5
		{
			if(AddForwardButton)
				Forward_GAO.transform.position = GetCamera().ScreenToWorldPoint( new Vector3 (Screen.width-50f,40f,3.4f));
			if(AddBackwardButton)
				BackWard_GAO.transform.position =GetCamera().ScreenToWorldPoint( new Vector3 (50f,40f,3.5f));
			if(AddPauseButton)
				Pause_Gao.transform.position =GetCamera().ScreenToWorldPoint( new Vector3 (Screen.width-35f,Screen.height-35f,2.5f));
		}
		
		// iPAD
		
		if(res_width==1024 && res_height ==768){
			if(AddForwardButton)
				Forward_GAO.transform.localPosition = new Vector3(2.05f,-1.4f,4.5f);
			if(AddBackwardButton)
				BackWard_GAO.transform.localPosition = new Vector3(-2.05f,-1.4f,4.5f);
			if(AddPauseButton)
				Pause_Gao.transform.position =GetCamera().ScreenToWorldPoint( new Vector3 (Screen.width-35f,Screen.height-35f,3f));
		}
		
		if(res_width==2048 && res_height ==1536){
			if(AddForwardButton)
				Forward_GAO.transform.localPosition = new Vector3(2.05f,-1.4f,4.5f);
			if(AddBackwardButton)
				BackWard_GAO.transform.localPosition = new Vector3(-2.05f,-1.4f,4.5f);
			if(AddPauseButton)
				Pause_Gao.transform.localPosition =new Vector3(1.43f,1.05f,3.2f);
		}
		
		
		// Android
		
		if(res_width==640 && res_height ==480){
			if(AddForwardButton)
				Forward_GAO.transform.localPosition = new Vector3(2.05f,-1.4f,4.5f);
			if(AddBackwardButton)
				BackWard_GAO.transform.localPosition = new Vector3(-2.05f,-1.4f,4.5f);
			if(AddPauseButton)
				Pause_Gao.transform.position =GetCamera().ScreenToWorldPoint( new Vector3 (Screen.width-30f,Screen.height-30f,3.5f));
		}
		
		if(res_width==1024 && res_height ==600){
			if(AddForwardButton)
				Forward_GAO.transform.localPosition = new Vector3(2f*1.02f,-1.1f,4f);
			if(AddBackwardButton)
				BackWard_GAO.transform.localPosition = new Vector3(-2f*1.02f,-1.1f,4f);
			if(AddPauseButton)
				Pause_Gao.transform.position =GetCamera().ScreenToWorldPoint( new Vector3 (Screen.width-30f,Screen.height-30f,3.5f));
		}
		
		
		if(res_width==1280 && res_height ==720){
			if(AddForwardButton)
				Forward_GAO.transform.localPosition = new Vector3(2f*1.02f,-1.1f,4f);
			if(AddBackwardButton)
				BackWard_GAO.transform.localPosition = new Vector3(-2f*1.02f,-1.1f,4f);
			if(AddPauseButton)
				Pause_Gao.transform.position =GetCamera().ScreenToWorldPoint( new Vector3 (Screen.width-30f,Screen.height-30f,3.5f));
		}
		if(res_width==1280 && res_height ==800){
			if(AddForwardButton)
				Forward_GAO.transform.localPosition = new Vector3(2f*1.02f,-1.1f,4f);
			if(AddBackwardButton)
				BackWard_GAO.transform.localPosition = new Vector3(-2f*1.02f,-1.1f,4f);
			if(AddPauseButton)
				Pause_Gao.transform.position =GetCamera().ScreenToWorldPoint( new Vector3 (Screen.width-30f,Screen.height-30f,3.5f));
		}
		if(res_width==1280 && res_height ==768){
			if(AddForwardButton)
				Forward_GAO.transform.localPosition = new Vector3(2f*1.02f,-1.1f,4f);
			if(AddBackwardButton)
				BackWard_GAO.transform.localPosition = new Vector3(-2f*1.02f,-1.1f,4f);
			if(AddPauseButton)
				Pause_Gao.transform.position =GetCamera().ScreenToWorldPoint( new Vector3 (Screen.width-30f,Screen.height-30f,3.5f));
		}
		
		
		if(res_width==1536 && res_height ==1152) //Nexus 7
		{
			if(AddForwardButton)
				Forward_GAO.transform.localPosition = new Vector3(2.05f,-1.4f,4.5f);
			if(AddBackwardButton)
				BackWard_GAO.transform.localPosition = new Vector3(-2.05f,-1.4f,4.5f);
			if(AddPauseButton)
				Pause_Gao.transform.localPosition = new Vector3(1.63f,1.2f,3.6f);
			
		}
		
		if(res_width==1920 && res_height ==1152){//Nexus 10
			if(AddForwardButton)
				Forward_GAO.transform.localPosition = new Vector3(2.3f,-1.3f,4.5f);
			if(AddBackwardButton)
				BackWard_GAO.transform.localPosition = new Vector3(-2.3f,-1.3f,4.5f);
			if(AddPauseButton)
				Pause_Gao.transform.localPosition =new Vector3(1.74f,1f,3.4f);
		}
		if(res_width==1920 && res_height ==1080){ //Galaxy Note
			if(AddForwardButton)
				Forward_GAO.transform.localPosition = new Vector3(2.34f,-1.25f,4.5f);
			if(AddBackwardButton)
				BackWard_GAO.transform.localPosition = new Vector3(-2.34f,-1.25f,4.5f);
			if(AddPauseButton)
				Pause_Gao.transform.localPosition =new Vector3(1.79f,0.97f,3.4f);
			
		}
		if(res_width==1920 && res_height ==1200){ 
			if(AddForwardButton)
				Forward_GAO.transform.localPosition = new Vector3(2.2f,-1.25f,4.5f);
			if(AddBackwardButton)
				BackWard_GAO.transform.localPosition = new Vector3(-2.2f,-1.25f,4.5f);
			if(AddPauseButton)
				Pause_Gao.transform.localPosition =new Vector3(1.69f,1.01f,3.4f);
			
		}
		if(res_width==2560 && res_height ==1600){
			if(AddForwardButton)
				Forward_GAO.transform.localPosition = new Vector3(2f,-1.1f,4f);
			if(AddBackwardButton)
				BackWard_GAO.transform.localPosition = new Vector3(-2f,-1.1f,4f);
			if(AddPauseButton)
				Pause_Gao.transform.localPosition = new Vector3(1.47f,0.88f,3f);
		}
		
	}
}
