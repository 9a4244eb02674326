/*
 * Draws the main menu's two image buttons and runs the parents' gate. The first button picks one
 * of three question objects at random, shows it and activates its page assets. While the gate is
 * open, no buttons are drawn, and while it is closed Update keeps the questions hidden. Once
 * CorrectAnswer is set during an open gate, Update closes the gate and starts this page's fade-out
 * toward ParentsPage. The second button starts the same fade toward LanguagePage.
 */
using UnityEngine;

public class MainMenuButton : PageAsset {
	
	public Texture btnTexture;
	public Texture btnTexture2;
	
	const int ResizeResolutionW = 800;
	const int ResizeResolutionH = 600;
	
	public float Button1_posx;
	public float Button1_posy;
	public float Button1_sizex;
	public float Button1_sizey;
	public float Button2_posx;
	public float Button2_posy;
	public float Button2_sizex;
	public float Button2_sizey;
	public GameObject QuestionObject1;
	public GameObject QuestionObject2;
	public GameObject QuestionObject3;
	public bool ParentsGateActive;
	public bool CorrectAnswer;
	public int iActiveQuestion;

	// Use this for initialization
	void Start () {
		base.Start();
		QuestionObject1.SetActive(false);
		QuestionObject2.SetActive(false);
		QuestionObject3.SetActive(false);
		
	}
	
	// Update is called once per frame
	void Update () {
		base.Update();	

		if(!ParentsGateActive){
			QuestionObject1.SetActive(false);
			QuestionObject2.SetActive(false);
			QuestionObject3.SetActive(false);
		}

		// Both flags are cleared first so the fade toward ParentsPage is started just once.
		if(ParentsGateActive && CorrectAnswer){
			ParentsGateActive = false;
			CorrectAnswer = false;
			GameObject CurrentPage = GameObject.Find("ParentsPage");
			GenericPage ChangePage = CurrentPage.GetComponent<GenericPage>();
			GetPage().TargetPage = ChangePage;
			GetPage().state = PageState.FadeOut;
			GetPage().time = 0;

		}
	}

	void OnGUI() {
		
		if(!activated)
			return;

		if(ParentsGateActive){
			return;	
		}

		// Button 1 uses screen fractions for position and size, e.g. Button1_posx 0.5 on a
		// 1024-pixel width puts its left edge at x 512.
		float positionX = Screen.width * Button1_posx;
		float positionY = Screen.height * Button1_posy;
		float szX = Screen.width * Button1_sizex;
		float szY = Screen.height * Button1_sizey;
		
		Rect pos = new Rect (positionX,positionY,szX,szY);
		if(GUI.Button(pos ,btnTexture,GUIStyle.none)){
			//We get an Active Question
			iActiveQuestion = Random.Range(1,4);
			ParentsGateActive = true;
			if(iActiveQuestion == 1){
				QuestionObject1.SetActive(true);
				PageAsset[] pa = QuestionObject1.GetComponentsInChildren<PageAsset>();
				foreach(PageAsset pageAsset in pa){
					pageAsset.Activate(true);
				}
			}
			if(iActiveQuestion == 2){
				QuestionObject2.SetActive(true);
				PageAsset[] pa = QuestionObject2.GetComponentsInChildren<PageAsset>();
				foreach(PageAsset pageAsset in pa){
					pageAsset.Activate(true);
				}
			}
			if(iActiveQuestion == 3){
				QuestionObject3.SetActive(true);
				PageAsset[] pa = QuestionObject3.GetComponentsInChildren<PageAsset>();
				foreach(PageAsset pageAsset in pa){
					pageAsset.Activate(true);
				}
			}
		}
		//Language Buttons
		szX = Screen.width * Button2_sizex;
		szY = Screen.height * Button2_sizey;
		// Button 2 takes its size as screen fractions but its position in pixels from the right
		// edge. On a 1024-pixel width, Button2_sizex 0.1 gives a width of 102.4, and Button2_posx
		// 10 places the button at x 911.6.
		positionX = Screen.width - szX - Button2_posx;
		positionY = Button2_posy;

		pos = new Rect (positionX,positionY,szX,szY);
		if(GUI.Button(pos ,btnTexture2,GUIStyle.none)){

			GameObject CurrentPage = GameObject.Find("LanguagePage");
			GenericPage ChangePage = CurrentPage.GetComponent<GenericPage>();
			GetPage().TargetPage = ChangePage;
			GetPage().state = PageState.FadeOut;
			GetPage().time = 0;
		}
	}
	
	Rect ResizeGUI( Rect _rect ) {
		float FilScaleX = _rect.width / ResizeResolutionW;
		float rectsizex = FilScaleX * Screen.width;
		float FilScaleY = _rect.height / ResizeResolutionH;
		float rectsizey = FilScaleY * Screen.height;
		float FilPosX = _rect.x / ResizeResolutionW * Screen.width;
		float FilPosY = _rect.y / ResizeResolutionH * Screen.height;

		FilPosX = Screen.width * Button1_posx;
		FilPosY = Screen.height * Button1_posy;
		rectsizex = Screen.width * Button1_sizex;
		rectsizey = Screen.height * Button1_sizey;
		
		return new Rect(FilPosX, FilPosY, rectsizex, rectsizey);
	}
}
