/*
 * Checks the page items of the book one script at a time: waking with their page, narrated and
 * localized text, sound and pictures, stars, travel between markers, light flicker, the star
 * counter's size and the touch feedback. Most tests open Slide1 through Book.Open with the items
 * added in its build step, then step whole frames. Book.Seconds rounds a duration up to a count of
 * 1/60 s frames. GUI.labels is read after a frame to see what text was drawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests
{
	static GameObject Fx(string name) { return Book.Obj(name, null, typeof(ParticleSystem)); }

	[Fact]
	public void PageItemsWakeWithTheirPageAndAnimateAfterTheirDelay()
	{
		PageAsset item = null, other = null, looker = null;
		Book.Open(p =>
		{
			item = Book.Add<PageAsset>("Item", p, typeof(Rigidbody), typeof(Collider), typeof(Animator), typeof(Animation));
			item.animationDelay = 0.5f;
			other = Book.Add<PageAsset>("Other", Book.Page("Slide2"), typeof(Rigidbody), typeof(Collider), typeof(Animator));
			looker = Book.Add<PageAsset>("Looker", p);
			looker.lookAtCamera = true;
			looker.transform.position = new Vector3(3, 2, 10);
		});
		// Other belongs to Slide2, which is never activated, so its body stays kinematic and its
		// collider and animator stay off, while the Slide1 items wake.
		Assert.True(other.rigidbody.isKinematic);
		Assert.False(other.collider.enabled || other.animator.enabled);
		Assert.False(item.rigidbody.isKinematic);
		Assert.True(item.collider.enabled && item.animator.enabled);
		// With animationDelay 0.5 the animation has not begun at 0.4 s, runs at 0.6 s and has
		// ended by 2.1 s. Setting animationLoop starts it again within two frames.
		Book.Seconds(0.4f);
		Assert.False(item.animation.isPlaying);
		Book.Seconds(0.2f);
		Assert.True(item.animation.isPlaying);
		Book.Seconds(1.5f);
		Assert.False(item.animation.isPlaying);
		item.animationLoop = true;
		Book.Frames(2);
		Assert.True(item.animation.isPlaying);
		// The looker at (3, 2, 10) turns only about the vertical axis: its forward has y 0 and
		// negative x and z, toward the camera's side.
		Vector3 forward = looker.transform.forward;
		Assert.Equal(0, forward.y, 4);
		Assert.True(forward.x < 0 && forward.z < 0);
	}

	/// <summary>
	/// A text on the page camera at local (-2.75, -1, 10), with English in slot 0 and a 3 s English
	/// voice clip. The tests put Spanish in slot 1 and French in slot 3.
	/// </summary>
	static PageText Text(GenericPage page, string english)
	{
		PageText text = Book.Add<PageText>("Text", Book.Camera(page), typeof(AudioSource), typeof(Collider));
		text.transform.localPosition = new Vector3(-2.75f, -1, 10);
		text.text[0] = english;
		text.EnglishVoiceClip = new AudioClip { length = 3 };
		return text;
	}

	/// <summary>
	/// Gives the one label drawn in the last frame, or null when none was drawn. SingleOrDefault
	/// throws if there were two or more.
	/// </summary>
	static string Drawn() { return GUI.labels.Select(l => l.text).SingleOrDefault(); }

	[Fact]
	public void NarratedTextIsDrawnInItsLanguageWithTheSpokenWordHighlighted()
	{
		PageText text = null;
		Book.Open(p =>
		{
			text = Text(p, "");
			text.text[1] = "Hola mundo bonito";
			text.SpanishVoiceClip = new AudioClip { length = 3 };
			text.textDelay = 0.5f;
			text.textDuration = 6;
		}, m => m.language = PageText.Language.Spanish);
		// With textDelay 0.5 nothing is drawn at 0.3 s. At 0.7 s the text is fading in, with alpha
		// from 0.05 to 0.9, and the voice is still silent.
		Book.Seconds(0.3f);
		Assert.Null(Drawn());
		Book.Seconds(0.4f);
		Assert.Equal("Hola mundo bonito", Drawn());
		Assert.InRange(GUI.labels[0].color.a, 0.05f, 0.9f);
		Assert.False(text.audio.isPlaying);
		// By 1.6 s the Spanish clip plays, and the word being spoken is wrapped in an eight-digit
		// color tag. Hola comes first, then at 2.8 s mundo with its leading space.
		Book.Seconds(0.9f);
		Assert.True(text.audio.isPlaying);
		Assert.Same(text.SpanishVoiceClip, text.audio.clip);
		Assert.Matches("^<color=#[0-9a-f]{8}>Hola</color> mundo bonito$", Drawn());
		Book.Seconds(1.2f);
		Assert.Matches("^Hola<color=#[0-9a-f]{8}> mundo</color> bonito$", Drawn());
		// At 5.8 s the text is plain again and fading out, and by 6.6 s it is gone.
		Book.Seconds(3);
		Assert.Equal("Hola mundo bonito", Drawn());
		Assert.True(GUI.labels[0].color.a < 1);
		Book.Seconds(0.8f);
		Assert.Null(Drawn());
	}

	[Fact]
	public void TextWithoutAClipOrWithVoicesOffIsPlainAndWideScreensFromTheMenusMoveItDown()
	{
		PageText text = null;
		// No French voice clip is set, so the French text in slot 3 is drawn plain and nothing
		// plays.
		Book.Open(p => text = Text(p, "No voice here"), m => m.language = PageText.Language.French);
		text.text[3] = "Pas de voix";
		Book.Seconds(2);
		Assert.Equal("Pas de voix", Drawn());
		Assert.False(text.audio.isPlaying);

		main.PlayWithVoices = false;
		Book.Open(p => text = Text(p, "Voices are off"));
		// Book.Open resets PlayWithVoices to true, so voices are turned off here, after the start
		// frame. The text is then drawn plain and the volume is 0.
		main.PlayWithVoices = false;
		Book.Seconds(2);
		Assert.Equal("Voices are off", Drawn());
		Assert.Equal(0, text.audio.volume);

		Book.Open(p =>
		{
			// Book.Open resets comingFromMenus before build runs, so it is set in here. At 1280 by
			// 720, coming from the menus, the text's y goes from -1 to -0.87.
			Host.SetScreen(1280, 720);
			LoadingPage.comingFromMenus = true;
			text = Text(p, "Wide");
		});
		Assert.Equal(-0.87f, text.transform.localPosition.y, 3);
	}

	[Fact]
	public void ALocalizedSoundPlaysOnceAfterItsDelayAndStopsWithThePage()
	{
		PageSound sound = null;
		GenericPage page = Book.Open(p =>
		{
			sound = Book.Add<PageSound>("Sound", p, typeof(AudioSource));
			sound.EnglishClip = new AudioClip { length = 2 };
			sound.SpanishClip = new AudioClip();
			sound.Delay = 1;
		});
		// With English chosen, the English clip is loaded on activation. Delay 1 keeps it silent
		// at 0.9 s, it plays at 1.1 s, and its 2 s length has run out by 4.1 s.
		Assert.Same(sound.EnglishClip, sound.audio.clip);
		Book.Seconds(0.9f);
		Assert.False(sound.audio.isPlaying);
		Book.Seconds(0.2f);
		Assert.True(sound.audio.isPlaying);
		Book.Seconds(3);
		Assert.False(sound.audio.isPlaying);
		// Reactivating the page plays the sound again after its delay, and deactivating the page
		// stops it while it plays.
		page.Activate(false);
		page.Activate(true);
		Book.Seconds(1.1f);
		page.Activate(false);
		Assert.False(sound.audio.isPlaying);
	}

	[Fact]
	public void ALocalizedPictureFollowsTheLanguageAtEachActivation()
	{
		LocalizedTexture picture = null;
		GenericPage page = Book.Open(p =>
		{
			picture = Book.Add<LocalizedTexture>("Picture", p, typeof(MeshRenderer));
			picture.FrenchText = new Texture();
			picture.GermanText = new Texture();
		}, m => m.language = PageText.Language.French);
		// The texture follows the language only when the page activates. A switch to German leaves
		// French shown, through deactivation too, until the page is activated again.
		Assert.Same(picture.FrenchText, picture.renderer.material.mainTexture);
		PageText.language = PageText.Language.German;
		page.Activate(false);
		Assert.Same(picture.FrenchText, picture.renderer.material.mainTexture);
		page.Activate(true);
		Assert.Same(picture.GermanText, picture.renderer.material.mainTexture);
	}

	[Fact]
	public void TouchingAnItemEarnsAStarOnceAndPlaysItsFeedback()
	{
		PageInteractive item = null;
		Book.Open(p =>
		{
			item = Book.Add<PageInteractive>("Dragon", p, typeof(Collider), typeof(Animator), typeof(AudioSource));
			item.audio.clip = new AudioClip();
			item.FX_Sign = Fx("Sign");
			item.Fx_Star = Fx("Star");
			item.Fx_Interactive = Fx("Touch");
			item.FX_Own = Fx("Own");
		});
		// After 3.1 s untouched, the FX_Sign effect is playing.
		Book.Seconds(3.1f);
		Assert.True(item.FX_Sign.particleSystem.isPlaying);
		// The first touch earns a star and writes 1 on Stars_Counter, with StarCounter on the star
		// icon. It also plays the star and own effects, the sound and Pressed, but not
		// Fx_Interactive. A second touch earns nothing and plays Fx_Interactive.
		Book.Touch(item);
		Assert.Equal(1, Book.Main.Score);
		Assert.Equal("1", GameObject.Find("Stars_Counter").guiText.text);
		Assert.True(GameObject.Find("StarGuiTexture").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("StarCounter"));
		Assert.True(item.Fx_Star.particleSystem.isPlaying && item.FX_Own.particleSystem.isPlaying && item.audio.isPlaying);
		Assert.True(item.animator.GetCurrentAnimatorStateInfo(0).IsName("Pressed"));
		Assert.False(item.Fx_Interactive.particleSystem.isPlaying);
		Book.Touch(item);
		Assert.Equal(1, Book.Main.Score);
		Assert.True(item.Fx_Interactive.particleSystem.isPlaying);
		// Once stopped, the sign stays off for the next 10 s.
		item.FX_Sign.particleSystem.Stop();
		Book.Seconds(10);
		Assert.False(item.FX_Sign.particleSystem.isPlaying);

		// The slides scene loaded again and again: its items are indexed afresh each time.
		for (int load = 0; load < 3; load++)
			Book.Open(p =>
			{
				for (int i = 0; i < 200; i++)
					item = Book.Add<PageInteractive>("Item" + i, p, typeof(Collider));
			});
		// The last of 600 items added over three loads still earns a star, and the score counts
		// only that load.
		Book.Touch(item);
		Assert.Equal(1, Book.Main.Score);
	}

	/// <summary>
	/// Markers sit at (2i, i % 2, 5); with three markers that is (0, 0, 5), (2, 1, 5) and (4, 0,
	/// 5).
	/// </summary>
	static Moving Bird(GenericPage page, int markers)
	{
		Moving bird = Book.Add<Moving>("Bird", page, typeof(Collider), typeof(Animator));
		bird.destinations = new PageAsset[markers];
		for (int i = 0; i < markers; i++)
		{
			bird.destinations[i] = Book.Add<PageAsset>("Marker" + i, page);
			bird.destinations[i].transform.position = new Vector3(2 * i, i % 2, 5);
		}
		return bird;
	}

	[Fact]
	public void ATravellingItemGoesToItsNextMarkerOnEachTouch()
	{
		Moving bird = null;
		Book.Open(p => bird = Bird(p, 3));
		// After one frame the bird is on marker 0. A touch sets isMoving and the animator's Moving
		// flag until the bird reaches marker 1 at x 2.
		Book.Frames(1);
		Assert.Equal(0, bird.transform.position.x);
		Book.Touch(bird);
		Assert.True(bird.isMoving && bird.animator.GetBool("Moving"));
		Book.Seconds(3);
		Assert.False(bird.isMoving || bird.animator.GetBool("Moving"));
		Assert.Equal(2, bird.transform.position.x);
		// Moving that marker to y 3 pulls the resting bird along in the next frame.
		bird.destinations[1].transform.position = new Vector3(2, 3, 5);
		Book.Frames(1);
		Assert.Equal(3, bird.transform.position.y);

		// A fast item arrives though no step ends near its marker.
		bird.maxSpeed = 10;
		// It still ends exactly on marker 2 at (4, 0, 5).
		Book.Touch(bird);
		Book.Seconds(1);
		Assert.False(bird.isMoving);
		Assert.Equal(new Vector3(4, 0, 5), bird.transform.position);

		// With a single marker, the item is already there and stays.
		Book.Open(p => bird = Bird(p, 1));
		Book.Touch(bird);
		Assert.Equal(new Vector3(0, 0, 5), bird.transform.position);
	}

	[Fact]
	public void ARandomTravellerNeverPicksItsCurrentMarker()
	{
		Moving bird = null;
		Book.Open(p => bird = Bird(p, 2));
		bird.destinationSelection = Moving.DestinationSelection.Random;
		// With two markers, a random pick that skips the current one must alternate. After touch i
		// the x is 2 × (i % 2): 2, 0, 2 and so on.
		for (int i = 1; i <= 6; i++)
		{
			Book.Touch(bird);
			Book.Seconds(3);
			Assert.Equal(2 * (i % 2), bird.transform.position.x);
		}
	}

	[Fact]
	public void TheMusicFollowsTheActivePageCamera()
	{
		AudioClip track = new AudioClip();
		GenericPage page = Book.Open(p =>
		{
			p.MusicTrack = track;
			Book.Camera(p).transform.localPosition = new Vector3(3, 1, -10);
		});
		// Music_Holder moves onto the active page's camera at (3, 1, -10) and plays the page's
		// MusicTrack.
		AudioSource music = GameObject.Find("Music_Holder").audio;
		Assert.Equal(new Vector3(3, 1, -10), music.transform.position);
		Assert.Same(track, music.clip);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void ALightFlickersWithinItsRange()
	{
		// Only Reset here, with no book. The torch starts at 2, above FlikrMax, yet each of 60
		// frames reads from 0.5 to 1.5, with more than ten different values.
		Book.Reset();
		LightFlickr flicker = Book.Add<LightFlickr>("Torch", null, typeof(Light));
		flicker.FlikrMin = 0.5f;
		flicker.FlikrMax = 1.5f;
		flicker.light.intensity = 2;
		float[] seen = new float[60];
		for (int i = 0; i < seen.Length; i++)
		{
			Book.Frames(1);
			seen[i] = flicker.light.intensity;
		}
		Assert.All(seen, s => Assert.InRange(s, 0.5f, 1.5f));
		Assert.True(seen.Distinct().Count() > 10);
	}

	[Fact]
	public void TheStarCounterWidthFollowsTheAspect()
	{
		// 16:9 gives 0.12, 3:2 gives 0.135 and 4:3 gives 0.15. The screen is set after Reset and
		// before the counter's first frame.
		foreach (var (width, height, scale) in new[] { (1280, 720, 0.12f), (960, 640, 0.135f), (1024, 768, 0.15f) })
		{
			Book.Reset();
			Host.SetScreen(width, height);
			StarCounter counter = Book.Add<StarCounter>("StarCounter", null);
			Book.Frames(1);
			Assert.Equal(scale, counter.transform.localScale.x);
		}
	}

	[Fact]
	public void ReleasingTheTouchPlaysFeedbackInFrontOfTheCurrentCamera()
	{
		GenericPage page = Book.Open(p => { });
		// A release at (100, 200) puts TouchFX under the current page camera, at that screen point
		// 2.7 units deep, and plays it.
		Host.Press(100, 200, null);
		Book.Frames(1);
		Host.Release(100, 200);
		Book.Frames(1);
		GameObject fx = Book.Main.TouchFXItem;
		Assert.Same(Book.Camera(page).transform, fx.transform.parent);
		Assert.Equal(Book.Camera(page).ScreenToWorldPoint(new Vector3(100, 200, 2.7f)), fx.transform.position);
		Assert.True(fx.particleSystem.isPlaying);
	}
}
