/*
 * Tests page behaviour by building pages with the Book and Host helpers, moving simulated time
 * forward with Book.Seconds or Book.Frames, and then checking page state, audio and where shared
 * objects are parented or placed. Slides and Scripted build reusable scenes. The other tests
 * either force transitions by setting a page's state and time fields or call page methods
 * directly. Tests that call Book.Start themselves begin with Reset and then Shared; the others go
 * through Book.Open.
 */
using UnityEngine;
using Xunit;

public class PageTests
{
	/// <summary>
	/// Reads the alpha of the transition overlay's material. The fade tests expect it above 0.9
	/// when fade-in starts and below 0 after 1.1 seconds.
	/// </summary>
	static float Alpha(GenericPage page) { return page.GAO_Transition.renderer.material.color.a; }

	static GenericPage Slide(string name)
	{
		// Enables both arrow buttons, so a slide built here can move forward and back.
		return Book.Page(name, p => p.AddForwardButton = p.AddBackwardButton = true);
	}

	// Slide1 first, Slide2 and Slide3 in levels 2 and 3, as the slides scene starts.
	static GenericPage Slides()
	{
		return Book.Open(p =>
		{
			// Level 2 places a Back object with a Collider and a PageBackButton under Slide2's
			// camera, which gives a touch target for going backwards.
			Host.RegisterLevel(2, () => Book.Obj("Back", Book.Camera(Slide("Slide2")), typeof(Collider), typeof(PageBackButton)));
			Host.RegisterLevel(3, () => Slide("Slide3"));
		}, m => m.WithoutMenus = true);
	}

	[Fact]
	public void APageFadesInAndHandsOverToItsTargetWithMusicAndTransitionFX()
	{
		Book.Reset();
		Book.Shared();
		AudioClip track1 = new AudioClip(), track2 = new AudioClip();
		GameObject fx = Book.Obj("FX", null, typeof(ParticleSystem));
		GenericPage slide2 = Slide("Slide2"), slide1 = Slide("Slide1");
		slide1.AmbientSound = new AudioClip();
		slide1.MusicTrack = track1;
		slide1.TransitionFX = fx;
		slide2.MusicTrack = track2;
		slide2.MusicChange = true;
		// The two-second camera animation sets how long Presentation lasts: at 1.1 s the page is
		// in Presentation, and it is Active only after one more second, at 2.1 s.
		Book.Camera(slide1).gameObject.AddComponent<Animation>().length = 2;
		main m = Book.Start(slide1);
		AudioSource music = GameObject.Find("Music_Holder").audio;

		Assert.Equal(PageState.FadeIn, slide1.state);
		Assert.True(Alpha(slide1) > 0.9f);
		Assert.True(slide1.audio.isPlaying && slide1.audio.loop);
		Assert.Same(track1, music.clip);
		Book.Seconds(1.1f);
		Assert.True(Alpha(slide1) < 0);
		Assert.Equal(PageState.Presentation, slide1.state);
		Book.Seconds(1);
		Assert.Equal(PageState.Active, slide1.state);

		// Setting TargetPage, switching to FadeOut and zeroing time starts the hand-over by hand.
		// A quarter second later the alpha should lie between 0.2 and 0.9.
		slide1.TargetPage = slide2;
		slide1.state = PageState.FadeOut;
		slide1.time = 0;
		Book.Seconds(0.25f);
		Assert.InRange(Alpha(slide1), 0.2f, 0.9f);
		// Frames are stepped one at a time, up to 60, so the checks below run on the first frame
		// after slide2 activates, while the music is still muted.
		for (int i = 0; i < 60 && !slide2.activated; i++)
			Book.Frames(1);
		Assert.True(slide2.activated);
		Assert.False(slide1.activated);
		Assert.Same(slide2, m.GetCurrentPage());
		Assert.False(slide1.audio.isPlaying);
		Assert.Same(track2, music.clip);
		Assert.True(music.mute);
		// The transition FX object is moved under the target slide's camera.
		Assert.Same(Book.Camera(slide2).transform, fx.transform.parent);
		// One more frame unmutes the music, so the mute lasts a single frame after the track
		// changes.
		Book.Frames(1);
		Assert.False(music.mute);
	}

	[Fact]
	public void TurningPagesLoadsTheNextSlideAndRemovesThePreviousOne()
	{
		GenericPage slide1 = Slides();
		Book.Seconds(1);
		slide1.GoToNextPage();
		// Right after GoToNextPage, level 2 is marked loaded, the loading icon is shown and
		// currentSlide is already 2, before any time passes.
		Assert.True(main.LevelLoaded[2]);
		Assert.True(GameObject.Find("LoadingIcon").renderer.enabled);
		Assert.Equal(2, main.currentSlide);
		Book.Seconds(1.1f);
		GenericPage slide2 = GameObject.Find("Slide2").GetComponent<GenericPage>();
		Assert.Same(slide2, main.CurrentGP);
		Assert.True(slide2.activated);

		Book.Seconds(1);
		slide2.GoToNextPage();
		Book.Seconds(1.1f);
		GenericPage slide3 = GameObject.Find("Slide3").GetComponent<GenericPage>();
		Assert.Same(slide3, main.CurrentGP);
		// Once slide 3 is current, level 2 is no longer marked loaded. The loading icon and pause
		// menu go back under slide1, and the touch FX moves to slide3's camera.
		Assert.False(main.LevelLoaded[2]);
		Assert.Same(slide1.transform, GameObject.Find("LoadingIcon").transform.parent);
		Assert.Same(slide1.transform, Book.Main.PauseMenu_Object.transform.parent);
		Assert.Same(Book.Camera(slide3).transform, Book.Main.TouchFXItem.transform.parent);
		// Slide2's object is removed only after another 0.6 s.
		Book.Seconds(0.6f);
		Assert.Null(GameObject.Find("Slide2"));
	}

	[Fact]
	public void AFadeOutWaitsForTheSlideStillLoading()
	{
		GenericPage slide1 = Slides();
		// Slide 3 is still loading, so FadeOut returns false and resets time from 5 to 0 instead
		// of finishing. After 1.2 s Slide3 is current.
		slide1.GoToPageIndex(3);
		slide1.time = 5;
		Assert.False(slide1.FadeOut());
		Assert.Equal(0, slide1.time);
		Book.Seconds(1.2f);
		Assert.Equal("Slide3", main.CurrentGP.name);
	}

	[Fact]
	public void TheBackButtonGoesToThePreviousSlide()
	{
		GenericPage slide1 = Slides();
		// The last slide, with no forward button.
		Host.RegisterLevel(2, () => Book.Obj("Back", Book.Camera(Book.Page("Slide2", p => p.AddBackwardButton = true)), typeof(Collider), typeof(PageBackButton)));
		slide1.GoToNextPage();
		Book.Seconds(1.5f);
		// Touching Back lowers currentSlide from 2 to 1 at once; slide1 becomes current one second
		// later.
		Book.Touch(GameObject.Find("Back").transform);
		Assert.Equal(1, main.currentSlide);
		Book.Seconds(1);
		Assert.Same(slide1, main.CurrentGP);
		Assert.True(slide1.activated);
	}

	[Fact]
	public void ButtonsAndLetterboxArePlacedForTheScreen()
	{
		Book.Reset();
		Book.Shared();
		Host.SetScreen(1280, 720);
		LoadingPage.comingFromMenus = true;
		GenericPage page = Book.Page("Slide1", p => p.AddSleepButton = p.AddBackwardButton = p.AddPauseButton = true);
		Book.Start(page);
		Transform camera = Book.Camera(page).transform;

		// Because AddSleepButton is set, the forward slot holds the sleep button instead of a
		// right arrow.
		Assert.Equal("SleepButtonHolder(Clone)", page.Forward_GAO.name);
		Assert.Equal("ArrowLeftButtonHolder(Clone)", page.BackWard_GAO.name);
		Assert.Same(camera, page.Pause_Gao.transform.parent);
		Assert.Equal(2.04f, page.Forward_GAO.transform.localPosition.x, 3);
		Assert.Equal(-2.04f, page.BackWard_GAO.transform.localPosition.x, 3);
		Vector3 pause = Book.Camera(page).WorldToScreenPoint(page.Pause_Gao.transform.position);
		// On the 1280-wide screen the pause button sits at x 1250, 30 pixels in from the right
		// edge.
		Assert.Equal(1250, pause.x, 1);
		Transform[] quads = System.Array.FindAll(camera.GetComponentsInChildren<Transform>(), t => t.name == "BlackQuad(Clone)");
		// The two letterbox quads sit symmetrically, at -5.214 and 5.214.
		Assert.Equal(new[] { -5.214f, 5.214f }, System.Array.ConvertAll(quads, t => t.localPosition.x));
		Assert.Equal(35f, Book.Camera(page).fieldOfView, 1);
	}

	[Fact]
	public void AutomaticReadingTouchesTheItemsInTurnAndMovesOn()
	{
		GenericPage slide1 = Book.Open(p =>
		{
			main.PlayAutomatic = true;
			p.Slide_Duration = 4;
			p.TimeBeetweenInteractives = 1;
			p.interactiveList = new[] { Book.Add<PageInteractive>("A", p), Book.Add<PageInteractive>("B", p) };
		}, m => m.WithoutMenus = true);
		// With Slide_Duration 4 and TimeBeetweenInteractives 1, A is touched by 2.2 s and B by 3.2
		// s, and the page is still Active. By 4.2 s it is fading out and currentSlide is 2.
		Book.Seconds(2.2f);
		Assert.True(slide1.interactiveList[0].bTouched);
		Assert.False(slide1.interactiveList[1].bTouched);
		Book.Seconds(1);
		Assert.True(slide1.interactiveList[1].bTouched);
		Assert.Equal(PageState.Active, slide1.state);
		Book.Seconds(1);
		Assert.Equal(PageState.FadeOut, slide1.state);
		Assert.Equal(2, main.currentSlide);
	}

	[Fact]
	public void AutomaticReadingGoesOnDuringAPresentation()
	{
		GenericPage slide1 = Book.Open(p =>
		{
			main.PlayAutomatic = true;
			p.interactiveList = new[] { Book.Add<PageInteractive>("A", p) };
			// The five-second animation keeps the page in Presentation at 4.5 s, yet the automatic
			// touch still happens.
			Book.Camera(p).gameObject.AddComponent<Animation>().length = 5;
		});
		Book.Seconds(4.5f);
		Assert.Equal(PageState.Presentation, slide1.state);
		Assert.True(slide1.interactiveList[0].bTouched);
	}

	// Object1 … Object9, at a second apart or at the inspector's default times.
	static PageInteractive[] Scripted(bool timed)
	{
		PageInteractive[] items = new PageInteractive[9];
		Book.Open(p =>
		{
			AutomaticControl control = Book.Add<AutomaticControl>("Control", p);
			for (int i = 0; i < 9; i++)
			{
				// Reflection fills Object1 to Object9. When timed, it also sets Object1Duration to
				// Object9Duration to 1 through 9 seconds, so Item0 is due at 1 s and Item8 at 9 s.
				typeof(AutomaticControl).GetField("Object" + (i + 1)).SetValue(control, items[i] = Book.Add<PageInteractive>("Item" + i, p));
				if (timed)
					typeof(AutomaticControl).GetField("Object" + (i + 1) + "Duration").SetValue(control, i + 1f);
			}
		});
		return items;
	}

	[Fact]
	public void ScriptedTouchesFollowTheTimer()
	{
		PageInteractive[] items = Scripted(true);
		for (int i = 0; i < 9; i++)
		{
			Book.Seconds(1);
			Assert.True(items[i].bTouched);
			// Each one-second step touches exactly the next item and leaves the one after it
			// untouched; index 8 has no successor to check.
			Assert.True(i == 8 || !items[i + 1].bTouched);
		}

		items = Scripted(false);
		// With the default durations, all nine items are touched within 1.6 s.
		Book.Seconds(1.6f);
		Assert.All(items, item => Assert.True(item.bTouched));
	}

	[Fact]
	public void PausingStopsThePageAndResumingRestoresIt()
	{
		PageText text = null;
		GenericPage slide1 = Book.Open(p =>
		{
			main.PlayAutomatic = true;
			p.AddPauseButton = true;
			text = Book.Add<PageText>("Text", Book.Camera(p), typeof(AudioSource));
			text.EnglishVoiceClip = new AudioClip { length = 5 };
		});
		main m = Book.Main;
		PageAsset menuItem = Book.Add<PageAsset>("MenuItem", m.PauseMenu_Object);
		AudioSource music = GameObject.Find("Music_Holder").audio;
		Book.Seconds(1.5f);
		Assert.True(text.audio.isPlaying);
		float forwardZ = slide1.Forward_GAO.transform.localPosition.z;

		// Pausing lowers the music to 0.3 and multiplies the forward button's z by 100. It puts
		// the pause menu under the camera at z 2.5, stops the voice clip and freezes the text's
		// clock.
		slide1.DisplayPauseMenu();
		Assert.Equal(PageState.Pause, slide1.state);
		Assert.True(GameObject.Find("AutoOnIcon").renderer.enabled);
		Assert.False(GameObject.Find("AutoOffIcon").renderer.enabled);
		Assert.Equal(0.3f, music.volume, 3);
		Assert.Equal(forwardZ * 100, slide1.Forward_GAO.transform.localPosition.z, 3);
		Assert.True(m.PauseMenu_AnimObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PauseMenuAnim"));
		Assert.Same(Book.Camera(slide1).transform, m.PauseMenu_Object.transform.parent);
		Assert.Equal(2.5f, m.PauseMenu_Object.transform.localPosition.z);
		Assert.True(menuItem.activated);
		Assert.False(text.audio.isPlaying);
		float clock = text.time;
		Book.Seconds(1);
		Assert.Equal(clock, text.time);

		// HidePauseMenu undoes each of these: full volume, the original z, the menu moved to y
		// 100, the menu item deactivated and the voice playing again.
		slide1.HidePauseMenu();
		Assert.Equal(PageState.Active, slide1.state);
		Assert.Equal(1f, music.volume, 3);
		Assert.Equal(forwardZ, slide1.Forward_GAO.transform.localPosition.z, 3);
		Assert.Equal(100f, m.PauseMenu_Object.transform.localPosition.y);
		Assert.False(menuItem.activated);
		Assert.True(text.audio.isPlaying);
	}
}
