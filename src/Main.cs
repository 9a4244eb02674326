/*
 * Holds static state that all pages share: the current page, the voice and autoplay flags, the
 * level-loaded flags and a registry of page assets keyed by object name. Awake rebuilds the
 * registry and the level flags. Start then activates the first page, restores the language from
 * PlayerPrefs and shows the matching voice and autoplay icons. Pages report changes through
 * UpdateCurrentPage. Assets first get an ID from registerPageAsset and then read or set star state
 * by that ID.
 */
using UnityEngine;

public enum PageState {

	Inactive,
	FadeIn,
	Active,
	FadeOut,
	Pause,	
	Presentation
};
	
	
	// Class to handle global PageAssetID, in order to mantain population statistics
	public struct PageAssetID
	{
		/// <summary>
		/// Lookup key in registerPageAsset, compared against GameObject names.
		/// </summary>
		public string PA_Name;	
		public int PA_ID;		
		public bool StarEarned;
	}
	
	

public class main : MonoBehaviour {
	
	public GenericPage firstPage;
	public PageText.Language language;	// Sólo se usa la primera vez que arranca el nivel
	static public GenericPage CurrentGP;				// Static to be accesible from all the class files
	public GameObject PauseMenu_Object;
	public GameObject PauseMenu_AnimObject;
	
	public int	Score = 0;
	
	// Voice mode
	static public bool PlayWithVoices = true;
	static public bool PlayAutomatic = false;

	public bool	WithoutMenus = false;
	
	// Loading
	static public bool[] LevelLoaded;
	
	// Collection
	static public PageAssetID[] PageAssetIndex;
	/// <summary>
	/// Count of filled entries in PageAssetIndex and also the next ID to hand out, since each ID
	/// equals its array index.
	/// </summary>
	static public int PageAssetCounter = 0;

	// TouchFeedback
	public GameObject TouchFXItem;
	/// <summary>
	/// Reset to 1 in Awake only when not coming from menus, so otherwise the static value carries
	/// across scene loads.
	/// </summary>
	static public int currentSlide;
	
	// SceneLoding state
	public int SceneLoadingState = 0;
	
	public bool bSceneLoading = false;
	public AsyncOperation levelLoader;
	
	void Awake () 
	{
		// CHANGE (applies for ipad version)
		Application.targetFrameRate = 60;
		// Rebuilt on every Awake, so asset IDs and earned stars restart from zero with each scene
		// load.
		PageAssetIndex = new PageAssetID[500];
		PageAssetCounter = 0;
		
		// Language and slide are taken from the inspector only on a fresh start, and a return from
		// the menus keeps the static values.
		if(!LoadingPage.comingFromMenus)
		{
			PageText.language = language;
			currentSlide = 1;
		}
		// Fifteen flags, where indexes 0 and 1 start true and every other index starts false.
		LevelLoaded = new bool[15];
		
		LevelLoaded[0] = true; //No presentation
		LevelLoaded[1] = true; //IntroCiencias
		LevelLoaded[2] = false; //IntroCiencias
		for (int i=3; i<15; i++)
			LevelLoaded[i] = false;
			
		// Supresión de pantallas en caso de escena directa
		if (WithoutMenus)
			LoadingPage.comingFromMenus = true;
		
		// Set here as well as in Start, so CurrentGP already points to the first page before this
		// Start runs.
		CurrentGP = firstPage;
		
		// To erase KeyboardInput
		Input.ResetInputAxes();
	}
	
	void Start () {
		firstPage.Activate(true);
		CurrentGP = firstPage;
		
		// A value of -1 is Unity's never-sleep setting, which keeps the screen awake.
		Screen.sleepTimeout = -1;
		
		//DEVELOPMENT
		if(WithoutMenus)
			return;
		
		// RELOADING INFORMATION
		string preflanguage = PlayerPrefs.GetString("Language");
		// Any stored value not matched here leaves PageText.language as Awake set it.
		switch (preflanguage)
		{
			case "English":
				PageText.language = PageText.Language.English;
				break;
				
			case "Spanish":
				PageText.language = PageText.Language.Spanish;
				break;
				
			case "Catalan":
				PageText.language = PageText.Language.Catalan;
				break;
				
			case "French":
				PageText.language = PageText.Language.French;
				break;
				
			case "Italian":
				PageText.language = PageText.Language.Italian;
				break;
				
			case "German":
				PageText.language = PageText.Language.German;
				break;
		}
		
		// VOICES
		GameObject Icon;
		
		// Each pair of icons is found by name, and only one icon of the pair is rendered,
		// according to the flag.
		if (PlayWithVoices)
		{
			Icon = GameObject.Find("VoiceOnIcon");
			Icon.renderer.enabled = true;
			Icon = GameObject.Find("VoiceOffIcon");
			Icon.renderer.enabled = false;
		}
		else
		{
			Icon = GameObject.Find("VoiceOnIcon");
			Icon.renderer.enabled = false;
			Icon = GameObject.Find("VoiceOffIcon");
			Icon.renderer.enabled = true;
		}
		
		
		// AUTOPLAY
		if (PlayAutomatic)
		{
			Icon = GameObject.Find("AutoOnIcon");
			Icon.renderer.enabled = true;
			Icon = GameObject.Find("AutoOffIcon");
			Icon.renderer.enabled = false;
		}	
		else
		{
			Icon = GameObject.Find("AutoOnIcon");
			Icon.renderer.enabled = false;
			Icon = GameObject.Find("AutoOffIcon");
			Icon.renderer.enabled = true;
		}
	}

	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnDrawGizmos () {
	
	}
	
	/// <summary>
	/// A null argument is ignored, which keeps the previous page current.
	/// </summary>
	public void UpdateCurrentPage( GenericPage _page )
	{
		if(_page != null)
			CurrentGP = _page;
	}
	
	public GenericPage GetCurrentPage()
	{
		return CurrentGP;
	}
	
	public GameObject GetPauseMenu()
	{
		if (PauseMenu_Object)
			return PauseMenu_Object;
			
		return null;
	}
	
	/// <summary>
	/// Linear search by name, so objects with the same name share one ID. For example, the first
	/// "Tree" gets ID 0 and the counter becomes 1, and a later "Tree" gets 0 again.
	/// </summary>
	public int registerPageAsset( GameObject _object )
	{
		for (int i=0; i<PageAssetCounter; i++)
		{
			if (_object.name == PageAssetIndex[i].PA_Name)
				return PageAssetIndex[i].PA_ID;
		}
		
		// The pageasset does not exists - create a new
		PageAssetIndex[PageAssetCounter].PA_ID = PageAssetCounter;
		PageAssetIndex[PageAssetCounter].PA_Name = _object.name;
		
		PageAssetCounter++;
		// PA_ID, id's counter
		return PageAssetCounter-1;
	}

	/// <summary>
	/// True only after SetPageAssetStarEarned was called for this ID since the registry was last
	/// rebuilt in Awake.
	/// </summary>
	public bool GetPageAssetStarEarned( int _id )
	{
		if (PageAssetIndex[_id].StarEarned)
			return true;
		
		return false;
	}

	public void SetPageAssetStarEarned( int _id )
	{
		PageAssetIndex[_id].StarEarned = true;
	}
}
