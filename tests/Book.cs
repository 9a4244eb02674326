// The host's part for the tests: builds the objects that a scene would hold, by the names that
// the scripts look up, and plays frames on the stand-in engine.
using System;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Book
{
	public const float Dt = 1 / 60f;
	public static main Main;

	// A fresh engine, and the project's statics as on a fresh start.
	public static void Reset()
	{
		Host.Reset();
		main.PlayWithVoices = true;
		main.PlayAutomatic = false;
		main.CurrentGP = null;
		LoadingPage.comingFromMenus = false;
		PageText.language = PageText.Language.English;
	}

	public static GameObject Obj(string name, UnityEngine.Object parent, params Type[] components)
	{
		GameObject g = new GameObject(name);
		if (parent)
			g.transform.parent = parent is GameObject o ? o.transform : ((Component)parent).transform;
		foreach (Type t in components)
			g.AddComponent(t);
		return g;
	}

	public static T Add<T>(string name, UnityEngine.Object parent, params Type[] components) where T : Component
	{
		return Obj(name, parent, components).AddComponent<T>();
	}

	// What the slides scene holds beside its pages.
	public static void Shared()
	{
		Obj("Music_Holder", null, typeof(AudioSource), typeof(MusicManager));
		Obj("Audio_listener", null, typeof(AudioSource), typeof(MusicManager));
		Obj("LoadingIcon", null, typeof(MeshRenderer));
		foreach (string icon in new[] { "VoiceOnIcon", "VoiceOffIcon", "AutoOnIcon", "AutoOffIcon" })
			Obj(icon, null, typeof(MeshRenderer));
		Obj("StarGuiTexture", null, typeof(GUITexture), typeof(Animator));
		Obj("Stars_Counter", null, typeof(GUIText));
	}

	// A page with its camera at the origin.
	public static T Page<T>(string name, Action<T> set = null) where T : GenericPage
	{
		T page = Add<T>(name, null);
		Obj("Camera_" + name, page, typeof(Camera), typeof(PageAsset));
		set?.Invoke(page);
		return page;
	}

	public static GenericPage Page(string name, Action<GenericPage> set = null) { return Page<GenericPage>(name, set); }

	public static Camera Camera(GenericPage page) { return page.transform.GetComponentsInChildren<Camera>()[0]; }

	// start_point comes last, as the project's script order runs main after the pages.
	public static main Start(GenericPage first, Action<main> set = null)
	{
		Main = Add<main>("start_point", null);
		Main.firstPage = first;
		Main.PauseMenu_Object = Obj("PauseMenu", null);
		Main.PauseMenu_AnimObject = Obj("PauseMenuAnim", Main.PauseMenu_Object, typeof(Animator));
		Main.TouchFXItem = Obj("TouchFX", null, typeof(ParticleSystem), typeof(TouchFeedback));
		set?.Invoke(Main);
		Frames(1);
		return Main;
	}

	// The book opened on Slide1, with the items that build adds to it.
	public static GenericPage Open(Action<GenericPage> build, Action<main> set = null)
	{
		Reset();
		Shared();
		GenericPage page = Page("Slide1", p => p.AddForwardButton = p.AddBackwardButton = true);
		build(page);
		Start(page, set);
		return page;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Host.Frame(Dt);
	}

	public static void Seconds(float seconds) { Frames((int)Math.Ceiling(seconds / Dt)); }

	// Press and release on the item, a frame each.
	public static void Touch(Component item)
	{
		Host.Press(500, 400, item.gameObject);
		Frames(1);
		Host.Release(500, 400);
		Frames(1);
	}
}
