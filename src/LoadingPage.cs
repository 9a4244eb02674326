/*
 * Runs a page state machine each frame: it fades in, starts an asynchronous scene load once, and
 * on fade-out ramps the transition alpha up while muting sound. The scene loaded is "Slides_scene"
 * when comingFromMenus is set and "Menus" otherwise. After the fade-out it hands control to
 * TargetPage and reports the new page to main.
 */
using UnityEngine;

public class LoadingPage : GenericPage {

	public static bool comingFromMenus = false;
	private bool loadingStarted = false;
	
	void Update () {
		// The page must be activated to be updated
		if (!activated)
			return;

		switch(state)
		{
			case PageState.Inactive:
				break;
				
			case PageState.FadeIn:
				if (FadeIn())
					state = PageState.Active;
				break;
				
			case PageState.Active:
				// The flag makes the async load start once rather than on every frame the page
				// stays Active.
				if (!loadingStarted)
				{
					if (comingFromMenus)
					{
						Application.LoadLevelAsync("Slides_scene");
						loadingStarted = true;
					}
					else
					{
						Application.LoadLevelAsync("Menus");
						loadingStarted = true;
					}
				}
				break;
				
			case PageState.FadeOut:
				if (FadeOutLoading())
				{
					if (TargetPage != null)
					{
						Activate(false);
						TargetPage.Activate(true);
						TargetPage.Transition_alpha = 1.0f;
						_main.UpdateCurrentPage(TargetPage);
					}
					state = PageState.Inactive;
				}
				break;

			case PageState.Pause:
				break;
		}
		
	}

	public bool FadeOutLoading()
	{
		// Alpha grows linearly with time, so with FadeOutTime 2 and time 1 the alpha is 0.5, the
		// holder volume is 0.5 and the text volume is 0.01.
		currentFade = (1.0f / FadeOutTime) * time;
		Transition_alpha = currentFade;
		GAO_Transition.renderer.material.color = new Color(GAO_Transition.renderer.material.color.r,
															GAO_Transition.renderer.material.color.g,
															GAO_Transition.renderer.material.color.b,
															Transition_alpha);

 		SoundHolder.audio.volume = 1.0f - currentFade;
		PageText[] pt = GetComponentsInChildren<PageText>();
		foreach(PageText item in pt)
		{
			if (item.audio)
				item.audio.volume = (1.0f - currentFade) * 0.02f;
		}
		
		// If the alpha goes past 1, the fade ends
		if (Transition_alpha > 1.0f)
		{
			SoundHolder.audio.Stop();
			
			return true;
		}
		// The alpha continues fadying
		return false;
	}
}
