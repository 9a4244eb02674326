// Starts the book: does the host's part that the engine would do. It builds what the slides
// scene holds for the development start (main.WithoutMenus), registers level 2's content, turns
// automatic reading on and plays frames at 60 a second, printing each page change and each text
// the first time it is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

static class Program
{
	static GameObject Obj(string name, Component parent, params Type[] components)
	{
		GameObject g = new GameObject(name);
		if (parent)
			g.transform.parent = parent.transform;
		foreach (Type t in components)
			g.AddComponent(t);
		return g;
	}

	// A slide with its camera and one narrated line.
	static GenericPage Slide(string name, string line, float voiceLength)
	{
		GenericPage page = Obj(name, null).AddComponent<GenericPage>();
		GameObject camera = Obj(name + "_Camera", page, typeof(Camera), typeof(PageAsset));
		PageText text = Obj(name + "_Text", camera.transform, typeof(AudioSource)).AddComponent<PageText>();
		text.transform.localPosition = new Vector3(-2.75f, -1f, 10f);
		text.text[(int)PageText.Language.English] = line;
		text.EnglishVoiceClip = new AudioClip { name = name + "_voice", length = voiceLength };
		return page;
	}

	static int Main()
	{
		Host.SetScreen(1024, 768);
		Obj("Music_Holder", null, typeof(AudioSource), typeof(MusicManager));
		Obj("Audio_listener", null, typeof(AudioSource), typeof(MusicManager));
		Obj("LoadingIcon", null, typeof(MeshRenderer));
		foreach (string icon in new[] { "VoiceOnIcon", "VoiceOffIcon", "AutoOnIcon", "AutoOffIcon" })
			Obj(icon, null, typeof(MeshRenderer));
		Obj("StarGuiTexture", null, typeof(GUITexture), typeof(Animator));
		Obj("Stars_Counter", null, typeof(GUIText));
		GameObject pauseMenu = Obj("PauseMenu", null);
		GameObject pauseAnim = Obj("PauseMenuAnim", pauseMenu.transform, typeof(Animator));
		GameObject touchFX = Obj("TouchFX", null, typeof(ParticleSystem), typeof(TouchFeedback));

		GenericPage slide1 = Slide("Slide1", "Once upon a time a little dragon lived in a castle.", 3f);
		slide1.AddForwardButton = true;
		Host.RegisterLevel(2, () => Slide("Slide2", "Every night he counted the stars.", 2f).Slide_Duration = 60f);

		main book = Obj("start_point", null).AddComponent<main>();
		book.firstPage = slide1;
		book.WithoutMenus = true;
		book.PauseMenu_Object = pauseMenu;
		book.PauseMenu_AnimObject = pauseAnim;
		book.TouchFXItem = touchFX;
		main.PlayAutomatic = true;

		HashSet<string> drawn = new HashSet<string>();
		GenericPage page = null;
		float slide2TextSince = -1;
		for (int frame = 0; frame < 60 * 30; frame++)
		{
			Host.Frame(1 / 60f);
			float now = frame / 60f;
			if (main.CurrentGP != page)
			{
				page = main.CurrentGP;
				Console.WriteLine($"{now,6:0.00}s  page: {page.name}");
			}
			foreach (GUI.Drawn label in GUI.labels)
				if (drawn.Add(label.text))
				{
					Console.WriteLine($"{now,6:0.00}s  text: {label.text}");
					if (page.name == "Slide2" && slide2TextSince < 0)
						slide2TextSince = now;
				}
			if (slide2TextSince >= 0 && now - slide2TextSince > 3f)
				return 0;
		}
		Console.WriteLine("Slide2's text was not drawn.");
		return 1;
	}
}
