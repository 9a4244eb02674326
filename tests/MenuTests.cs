/*
 * Drives the pages outside the slides: loading, main menu and logo. Each test builds them with
 * Book.Reset, Book.Shared and Book.Page and starts them with Book.Start. It then checks when they
 * fade, what page or level they hand over to, and what main.CurrentGP becomes.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	static void Click(float x, float y)
	{
		Host.Press(x, y, null);
		Book.Frames(1);
		Host.Release(x, y);
		Book.Frames(1);
	}

	[Fact]
	public void ALoadingPageFadesInThenLoadsTheSlidesOrTheMenus()
	{
		foreach (bool fromMenus in new[] { true, false })
		{
			Book.Reset();
			Book.Shared();
			LoadingPage.comingFromMenus = fromMenus;
			LoadingPage page = Book.Page<LoadingPage>("Loading", p => p.MainMenuPage = true);
			// Only the level this case expects is registered, and it creates Loaded, so finding
			// Loaded shows that level was the one loaded.
			Host.RegisterLevel(fromMenus ? "Slides_scene" : "Menus", () => Book.Obj("Loaded", null));
			Object.DontDestroyOnLoad(Book.Obj("Kept", null));
			Book.Start(page);
			// The page is still fading in at 0.9 s. By 1.1 s the level has replaced the scene,
			// removing start_point but keeping the object marked DontDestroyOnLoad.
			Book.Seconds(0.9f);
			Assert.Equal(PageState.FadeIn, page.state);
			Book.Seconds(0.2f);
			Assert.NotNull(GameObject.Find("Loaded"));
			Assert.NotNull(GameObject.Find("Kept"));
			Assert.Null(GameObject.Find("start_point"));
		}
	}

	[Fact]
	public void ALoadingPageFadeOutHandsOverToItsTarget()
	{
		Book.Reset();
		Book.Shared();
		LoadingPage loading = Book.Page<LoadingPage>("Loading", p => p.MainMenuPage = true);
		GenericPage menu = Book.Page("Menu", p => p.MainMenuPage = true);
		Book.Start(loading);
		loading.TargetPage = menu;
		// Forcing FadeOut with time 0 makes the handover due after about a second. At 0.9 s the
		// menu is still off; by 1.1 s it is active and main.CurrentGP.
		loading.state = PageState.FadeOut;
		loading.time = 0;
		Book.Seconds(0.9f);
		Assert.False(menu.activated);
		Book.Seconds(0.2f);
		Assert.True(menu.activated);
		Assert.False(loading.activated);
		Assert.Same(menu, main.CurrentGP);
	}

	[Fact]
	public void TheMainMenuOpensTheParentsGateAndTheLanguagePage()
	{
		Book.Reset();
		Book.Shared();
		GenericPage menu = Book.Page("MainMenu", p => p.MainMenuPage = true);
		GenericPage parents = Book.Page("ParentsPage"), language = Book.Page("LanguagePage");
		GameObject[] questions = new GameObject[3];
		PageAsset[] answers = new PageAsset[3];
		for (int i = 0; i < 3; i++)
		{
			questions[i] = Book.Obj("Question" + i, menu);
			answers[i] = Book.Add<PageAsset>("Answer" + i, questions[i]);
		}
		MainMenuButton buttons = Book.Add<MainMenuButton>("Buttons", menu);
		buttons.QuestionObject1 = questions[0];
		buttons.QuestionObject2 = questions[1];
		buttons.QuestionObject3 = questions[2];
		buttons.Button1_posx = buttons.Button1_posy = 0.1f;
		buttons.Button1_sizex = buttons.Button1_sizey = buttons.Button2_sizex = buttons.Button2_sizey = 0.2f;
		buttons.Button2_posx = buttons.Button2_posy = 10;
		Book.Start(menu);
		Assert.All(questions, q => Assert.False(q.activeSelf));

		Click(1000, 700);
		Assert.Same(language, menu.TargetPage);
		Assert.Equal(PageState.FadeOut, menu.state);

		// The click at (1000, 700) targeted the language page and began the fade, so state goes
		// back to Active for the menu to take the next click.
		menu.state = PageState.Active;
		Click(200, 618);
		Assert.True(buttons.ParentsGateActive);
		int open = buttons.iActiveQuestion - 1;
		for (int i = 0; i < 3; i++)
			Assert.Equal(i == open, questions[i].activeSelf && answers[i].activated);
		Click(1000, 700);
		Assert.Same(language, menu.TargetPage);

		// A correct answer closes the gate within two frames, hides the open question and fades to
		// the parents' page.
		buttons.CorrectAnswer = true;
		Book.Frames(2);
		Assert.False(buttons.ParentsGateActive);
		Assert.Same(parents, menu.TargetPage);
		Assert.Equal(PageState.FadeOut, menu.state);
		Assert.False(questions[open].activeSelf);
	}

	[Fact]
	public void TheLogoPageFadesToItsNextPageOnceOrStaysWithoutOne()
	{
		foreach (bool withNext in new[] { true, false })
		{
			Book.Reset();
			Book.Shared();
			GenericPage logo = Book.Page("Logo", p => p.MainMenuPage = true), next = Book.Page("Menu", p => p.MainMenuPage = true);
			logo.nextPage = withNext ? next : null;
			// With timeToGo 2 the logo is Active at 1.9 s. With a next page it is fading at 2.1 s,
			// and 1.1 s later the next page is active and current; without one the logo stays
			// Active and current.
			Book.Add<LanberelLogoNext>("Timer", logo).timeToGo = 2;
			Book.Start(logo);
			Book.Seconds(1.9f);
			Assert.Equal(PageState.Active, logo.state);
			Book.Seconds(0.2f);
			Assert.Equal(withNext ? PageState.FadeOut : PageState.Active, logo.state);
			Book.Seconds(1.1f);
			Assert.Equal(withNext, next.activated);
			Assert.Same(withNext ? next : logo, main.CurrentGP);
		}
	}
}
