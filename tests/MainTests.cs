/*
 * Checks how main starts the book: the frame rate, loaded levels, first page, language, and the
 * voice and auto icons.
 */
using UnityEngine;
using Xunit;

public class MainTests
{
	[Fact]
	public void OpeningTheBookActivatesTheFirstPageWithTheSavedLanguage()
	{
		// The saved German preference wins over the Spanish set on main. After ten frames the
		// first page's transition is partway through its fade.
		GenericPage slide1 = Book.Open(p => PlayerPrefs.SetString("Language", "German"), s => s.language = PageText.Language.Spanish);
		main m = Book.Main;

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
		// An unknown saved language keeps main's Italian. With WithoutMenus the book acts as if
		// opened from the menus, in English, with the voice icon on although voices were turned
		// off.
		Book.Open(p => PlayerPrefs.SetString("Language", "Klingon"), s => s.language = PageText.Language.Italian);
		Assert.Equal(PageText.Language.Italian, PageText.language);
		Assert.False(LoadingPage.comingFromMenus);

		Book.Open(p =>
		{
			PlayerPrefs.SetString("Language", "French");
			main.PlayWithVoices = false;
		}, s => s.WithoutMenus = true);
		Assert.True(LoadingPage.comingFromMenus);
		Assert.Equal(PageText.Language.English, PageText.language);
		Assert.True(GameObject.Find("VoiceOnIcon").renderer.enabled);
	}
}
