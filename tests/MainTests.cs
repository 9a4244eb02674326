using UnityEngine;
using Xunit;

public class MainTests
{
	[Fact]
	public void OpeningTheBookActivatesTheFirstPageWithTheSavedLanguage()
	{
		Book.Reset();
		Book.Shared();
		PlayerPrefs.SetString("Language", "German");
		GenericPage slide1 = Book.Page("Slide1");
		main m = Book.Start(slide1, s => s.language = PageText.Language.Spanish);

		Assert.Equal(60, Application.targetFrameRate);
		Assert.True(main.LevelLoaded[0] && main.LevelLoaded[1] && !main.LevelLoaded[2]);
		Assert.Equal(1, main.currentSlide);
		Assert.Equal(PageText.Language.German, PageText.language);
		Assert.Same(slide1, m.GetCurrentPage());
		Assert.True(slide1.activated);
		Assert.Equal(PageState.FadeIn, slide1.state);
		Assert.True(GameObject.Find("VoiceOnIcon").renderer.enabled);
		Assert.False(GameObject.Find("VoiceOffIcon").renderer.enabled);
		Assert.False(GameObject.Find("AutoOnIcon").renderer.enabled);
		Assert.True(GameObject.Find("AutoOffIcon").renderer.enabled);
		Book.Frames(10);
		Assert.InRange(slide1.GAO_Transition.renderer.material.color.a, 0.1f, 0.9f);
	}

	[Fact]
	public void AnUnknownSavedLanguageKeepsTheInspectorOneAndWithoutMenusSkipsTheMenus()
	{
		Book.Reset();
		Book.Shared();
		PlayerPrefs.SetString("Language", "Klingon");
		Book.Start(Book.Page("Slide1"), s => s.language = PageText.Language.Italian);
		Assert.Equal(PageText.Language.Italian, PageText.language);
		Assert.False(LoadingPage.comingFromMenus);

		Book.Reset();
		Book.Shared();
		PlayerPrefs.SetString("Language", "French");
		main.PlayWithVoices = false;
		Book.Start(Book.Page("Slide1"), s => s.WithoutMenus = true);
		Assert.True(LoadingPage.comingFromMenus);
		Assert.Equal(PageText.Language.English, PageText.language);
		Assert.True(GameObject.Find("VoiceOnIcon").renderer.enabled);
	}
}
