using UnityEngine;

public class PageText : PageAsset
{
    // Language
    public enum Language
    {
        English,
        Spanish,
        Catalan,
        French,
        Italian,
        German,
    }
	[SerializeField]
	public static Language language;

    // Text    
    public float textDelay; // delay to start displaying text (seconds)
    public float textDuration; // how much time the text is on screen (0 for ever)
    public string[] text =	{"English text", 
								"Texto espanol",
							 	"Text catala",
							 	"Text Français",
								"Texto Italianini",
								"Germanutchentext",								
								"",
								"",				
								"",					
							 	"",
							 	"",
							 	""};
 
	public bool ReadableText = true;

	public float VoiceDelay2 = 1.0f;

    
	public bool VoiceClipInPause;
	
	//Additional Variables
	public TextAnchor textAlignment;
	[HideInInspector]
	public Vector3 rectSize = new Vector3(5.5f, -1.1f, 0f);
	public int fontSize = 24;
    public Font font;
    public FontStyle fontStyle;
    public Color textColor = Color.black;
    public Color HighTextColor = new  Color(0.261f, 0.406f, 0.648f);	
    public float fadeIn = 1f; // incoming text fade in time (seconds)
    public float fadeOut = 1f; // outcoming text fade out time (seconds)
	
	// Vocal Files
	public AudioClip SpanishVoiceClip;
	public AudioClip CatalanVoiceClip;
	public AudioClip EnglishVoiceClip;	
	public AudioClip FrenchVoiceClip;
	public AudioClip ItalianVoiceClip;
	public AudioClip GermanVoiceClip;
	
 		
	public float CurrentClipLength;
	public bool bTextWithClipAssigned;
	
	//Private variables
	protected float fadeInTime;
	protected float fadeOutTime;
	
	private Vector3 blScreen;
	private Vector3 trScreen;
	
	public bool VoiceClipLaunched;
	public int iWordsInText;
	public float AverageWordVoiceDuration;	
	public float AverageLetterVoiceDuration;

	private string DisplayText;
	public float alpha;
	
	public int currentLetter;
	
	// var used to save Localized text data when language changes
	public struct LocalizedTextData
	{
		public string text;
		public Vector3 rectSize;
		public bool modified;
	}
	
	void Awake()
	{
		DontDestroyOnLoad (this);		
	}
	
	// Use this for initialization
	public override void Start ()
	{
		base.Start ();	
		
		iWordsInText = WordCount(text[(int)language]);
		DisplayText = text[(int)language];		
		
		//CALCULATING a good time for letters in voice clip files
		AverageLetterVoiceDuration = 100;
		CurrentClipLength = 1;
		
		switch (language)
		{
			case Language.Spanish:
			{					
				if(SpanishVoiceClip) 
				{
					AverageLetterVoiceDuration = SpanishVoiceClip.length / text[(int)language].Length;	
					CurrentClipLength = SpanishVoiceClip.length;
					bTextWithClipAssigned = true;
				}
				break;
			}				
			case Language.Catalan:
			{
				if(CatalanVoiceClip) 
				{
					AverageLetterVoiceDuration = CatalanVoiceClip.length / text[(int)language].Length;	
					CurrentClipLength = CatalanVoiceClip.length;
					bTextWithClipAssigned = true;
				}
				break;
			}			
			case Language.French:
			{
				if(FrenchVoiceClip) 
				{
					AverageLetterVoiceDuration = FrenchVoiceClip.length / text[(int)language].Length;	
					CurrentClipLength = FrenchVoiceClip.length;
					bTextWithClipAssigned = true;
				}
				break;
			}			
			case Language.Italian:
			{
				if(ItalianVoiceClip) 
				{
					AverageLetterVoiceDuration = ItalianVoiceClip.length / text[(int)language].Length;	
					CurrentClipLength = ItalianVoiceClip.length;
					bTextWithClipAssigned = true;
				}
				break;
			}	
			case Language.English:
			{
				if(EnglishVoiceClip) 
				{
					AverageLetterVoiceDuration = EnglishVoiceClip.length / text[(int)language].Length;	
					CurrentClipLength = EnglishVoiceClip.length;
					bTextWithClipAssigned = true;
				}
				break;
			}		
			case Language.German:
			{
				if(GermanVoiceClip) 
				{
					AverageLetterVoiceDuration = GermanVoiceClip.length / text[(int)language].Length;	
					CurrentClipLength = GermanVoiceClip.length;
					bTextWithClipAssigned = true;
				}
				break;
			}			
			
		}

		// Adjust the text position on wide screens when coming from the menus
		if(GetPage().GetCamera().aspect >= 1.7 && LoadingPage.comingFromMenus == true)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y * 0.87f, transform.localPosition.z);
		}
		else if(GetPage().GetCamera().aspect >= 1.5 && LoadingPage.comingFromMenus == true)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y * 0.91f, transform.localPosition.z);
		}
	}

	// Update is called once per frame
	public override void Update ()
	{
		if(activated == false)
			return;
		
		base.Update();	

		// get corners at the beginning
		UpdateText();

		if(main.PlayWithVoices == false)
		{
			if(audio)
			audio.volume = 0;
		}
		else
		{
			if(GetPage().state != PageState.FadeOut && GetPage().state != PageState.FadeIn)
			if(audio)
			audio.volume = 1;
		}		
	}
	
	
	public override void Activate (bool _activate)
	{	
		base.Activate (_activate);
		
		if(_activate == true)
		{
			fadeInTime = 0f;
			fadeOutTime = 0f;
			
			VoiceClipLaunched = false;
			
			//Calculation of textbox limits relative to the screen
			Vector3 bl = new Vector3();
			Vector3 tr = new Vector3();			
			GetPage().GetFrame(out bl, out tr);
			blScreen = GetPage().GetCamera().WorldToScreenPoint(bl);
			trScreen = GetPage().GetCamera().WorldToScreenPoint(tr);
		}
		else
		{
			if(audio)
			audio.Stop();
		}
	}	
	
	// Sets text to text textBox
	// Also sets the size of the text box
	// Called by Update Method, inherited subclasses can override it
	public virtual void UpdateText() 
	{

	}

	// Set text color and draw it
	void OnGUI() 
	{ 
		if (Event.current.type != EventType.Repaint)
			return;

        if (activated == true && GetPage().state != PageState.Pause && Camera.current != null && time > textDelay) // if text component is activated and textDelay has passed
		{

			if ((textDuration <= 0) || time < (textDelay + textDuration))  // if text has not lasted all life time
			{
				float screenSlope;
				float screenBoxY = trScreen.y - blScreen.y;
				screenSlope = screenBoxY / 480;		
				
				// Define GUIStyle
				GUIStyle textStyle= new GUIStyle();
				textStyle.alignment = textAlignment;
				textStyle.font = font;
				textStyle.fontSize = Mathf.RoundToInt(fontSize*screenSlope*1.1f);
                textStyle.fontStyle = fontStyle;
                textStyle.richText = true;
				textStyle.wordWrap = true;
				
				// Fade out or fade in
				if (textDuration > 0 && (time > (textDelay + textDuration - fadeOut)) || GetPage().state == PageState.FadeOut) // if text is in the fade out phase
				{
					fadeOutTime += Time.deltaTime;
	              	alpha = Mathf.Max(1f - fadeOutTime/fadeOut, 0);
					textStyle.normal.textColor = new Color (textColor.r, textColor.g, textColor.b, alpha);
				}
				else
				{
					fadeInTime += Time.deltaTime;
					alpha = Mathf.Min(fadeInTime/fadeIn, 1);
					textStyle.normal.textColor = new Color (textColor.r, textColor.g, textColor.b, alpha);
				}
				
				// Calc of the new screenRect container for the text
				Vector3 blScreen2 = new Vector3();
				Vector3 trScreen2 = new Vector3();
				
				blScreen2 = Camera.current.WorldToScreenPoint(transform.position);
				trScreen2 = Camera.current.WorldToScreenPoint(transform.position + rectSize);
				Rect bHighlight = new Rect(blScreen2.x, Screen.height - blScreen2.y, Mathf.Abs(blScreen2.x - trScreen2.x), Mathf.Abs(blScreen2.y - trScreen2.y));
				
				
				// highlight the word being spoken
				if(this.bTextWithClipAssigned  == true && ReadableText == true && main.PlayWithVoices == true && time > (textDelay + VoiceDelay2)) 
				{
					HighlightCorrectWord();
				}
				
				// Show text in GUI.Label	
				GUI.Label(bHighlight, DisplayText, textStyle);

				DisplayText = text[(int) language];
				
				// Launch voice
				if(this.bTextWithClipAssigned  == true && audio && VoiceClipLaunched == false && time > (textDelay + VoiceDelay2))
				{
					LaunchVoiceClip();
				}
			}
			else // the text lasts longer than is configured
			{
				activated = false;
		    }
			
			
		}
	}
	
	// Draw helper
	void OnDrawGizmos() 
	{
		Vector3 bl = transform.position;
		Vector3 tr = transform.position + rectSize;
		Gizmos.color = new Color (0, 0, 0.8f, 0.3f);
		
		Gizmos.DrawLine (bl, new Vector3(tr.x, bl.y, bl.z));
		Gizmos.DrawLine(new Vector3(tr.x, bl.y, bl.z), tr);
		Gizmos.DrawLine(tr, new Vector3(bl.x, tr.y, bl.z));
		Gizmos.DrawLine(new Vector3(bl.x, tr.y, bl.z), bl);
	}
    
    //count words in text
	public int WordCount(string _text)
    {
        int iWordCount = 1;             
        for (int i = 0; i < _text.Length; i++)
            {
                if (_text[i] == ' ')
                    {
                        //Finds a new word
                        iWordCount++;
                    }
            }    
            
            return iWordCount;
    }

	public void HighlightCorrectWord()
	{
	    /***** Cambiar color del texto *********/
		if (time > textDelay + CurrentClipLength + VoiceDelay2)
		{
	    return;
		}
		
		byte colorByte;
		colorByte = (byte)(alpha * 255);
		
		string alphaHex = colorByte.ToString("x2");
		
		
		
		colorByte = (byte)(HighTextColor.r * 255);
		string r_Hex = colorByte.ToString("x2");
		
		colorByte = (byte)(HighTextColor.g * 255);
		string g_Hex = colorByte.ToString("x2");
		
		colorByte = (byte)(HighTextColor.b * 255);
		string b_Hex = colorByte.ToString("x2");
	
		/*** el texto comienza a resaltar solo en el Voice Delay + tiempo ******/
		// current letter that must be highlighted
		currentLetter = (int)((time - textDelay - VoiceDelay2)/AverageLetterVoiceDuration);
				
		// Start counter to count the number of words that are in the text
		int currentWord = 1;
		for(int i = 0;i < currentLetter;i ++)
		{
			if(text[(int)language][i] == ' ')
			{
				//Finds a new word
				currentWord ++;
			}
			
		}
		
		int spaceChar = iWordsInText + 1;
		for(int i = text[(int)language].Length-1;i > 0;i --)
		{
			if(text[(int)language][i] == ' ')
			{
				//Finds a new word
				spaceChar --;
				
				if(spaceChar == currentWord)
				{
					DisplayText = DisplayText.Insert (i, "<color=#" + r_Hex + g_Hex + b_Hex + alphaHex + ">");
				}
			
				if(spaceChar == currentWord + 1)
				{
					DisplayText = DisplayText.Insert(i, "</color>");
				}
			}
		}
		
		//Ugly edge cases
		if(currentWord == iWordsInText)
			DisplayText = DisplayText + "</color>";
		
		if(currentWord == 1)
			DisplayText = "<color=#" + r_Hex + g_Hex + b_Hex + alphaHex + ">" + DisplayText;
	}
	
	public void LaunchVoiceClip()
	{
		if(main.PlayWithVoices == false)
		{
			audio.volume = 0f; // silence
		}
		else
		{
			audio.volume = 0.7f; // to not overlap music			
		}
		
		
		if (GetPage().state != PageState.Active && GetPage().state != PageState.Presentation) // not to fade in and activate voice
			return;
		
		switch (language)
		{
			case Language.Spanish:
			{					
				audio.clip = SpanishVoiceClip;
				audio.Play();
				VoiceClipLaunched = true;
				break;
			}				
			case Language.Catalan:
			{     
				audio.clip = CatalanVoiceClip;
				audio.Play();
				VoiceClipLaunched = true;
				break;
			}			
			case Language.French:
			{
				audio.clip = FrenchVoiceClip;				
				audio.Play();
				VoiceClipLaunched = true;
				break;
			}			
			case Language.English:
			{
				audio.clip = EnglishVoiceClip;
				audio.Play();
				VoiceClipLaunched = true;
				break;
			}			
			case Language.Italian:
			{
				audio.clip = ItalianVoiceClip;
				audio.Play();
				VoiceClipLaunched = true;
				break;
			}
			case Language.German:
			{
				audio.clip = GermanVoiceClip;
				audio.Play();
				VoiceClipLaunched = true;
				break;
			}				
		}       
	}
	
	public void PauseVoiceClip()
	{
		if(audio)
		{		
			if(audio.isPlaying == true)
			{
				audio.Pause();
				VoiceClipInPause = true;
			}
			else
			{
				VoiceClipInPause = false;
			}
		}
	}
	
	public void ResumeVoiceClip()
	{
		if(audio && VoiceClipInPause == true)
		{		
			audio.Play();
		}
	}	
}
