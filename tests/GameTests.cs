using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// A bare object with a ParticleSystem, wired into a script as an effect so the test can ask
	/// whether it is playing.
	/// </summary>
	static GameObject Fx(string name) { return Book.Obj(name, null, typeof(ParticleSystem)); }

	/// <summary>
	/// Looks only at layer 0 of the item's Animator.
	/// </summary>
	static bool Playing(Component item, string state) { return item.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state); }

	/// <summary>
	/// Type.GetField(string) finds public fields only, so a private name gives null and SetValue
	/// then throws NullReferenceException. It lets a loop fill numbered fields such as oDragon1 to
	/// oDragon3.
	/// </summary>
	static void Set(object target, string field, object value) { target.GetType().GetField(field).SetValue(target, value); }

	/// <summary>
	/// A ball on a camera ten units back. The MoveCamera on that camera lets a test see whether a
	/// drag pauses panning. The ball may move 2 units each way on x, its y is held, and
	/// Inertia_Force gives the glide after release.
	/// </summary>
	static DragDrop Draggable(GenericPage page)
	{
		Book.Camera(page).transform.localPosition = new Vector3(0, 0, -10);
		Book.Camera(page).gameObject.AddComponent<MoveCamera>();
		DragDrop item = Book.Add<DragDrop>("Ball", page, typeof(Collider));
		item.ConstraintLeft = item.ConstraintRight = 2;
		item.constraint_Y = true;
		item.Inertia_Force = 0.1f;
		return item;
	}

	[Fact]
	public void ADraggedItemFollowsThePointerInItsBoxAndGlidesOn()
	{
		DragDrop item = null;
		// Pressing the ball pauses the camera's panning so the drag moves only the ball. The
		// 100-pixel move right must give 0.588 world units, and the 50-pixel move up leaves y at 0
		// because y is constrained.
		GenericPage page = Book.Open(p => item = Draggable(p));
		MoveCamera panning = Book.Camera(page).GetComponent<MoveCamera>();
		Host.Press(512, 384, item.gameObject);
		Book.Frames(1);
		Assert.True(panning.PauseMovement);
		Host.Drag(612, 434);
		Book.Frames(1);
		Assert.Equal(0.588f, item.transform.position.x, 3);
		Assert.Equal(0, item.transform.position.y);
		// Releasing resumes panning. The ball glides on to between 1.1 and 1.25 after two seconds,
		// and has stopped ten frames later.
		Host.Release(612, 434);
		Book.Frames(1);
		Assert.False(panning.PauseMovement);
		Book.Seconds(2);
		Assert.InRange(item.transform.position.x, 1.1f, 1.25f);
		float stopped = item.transform.position.x;
		Book.Frames(10);
		Assert.Equal(stopped, item.transform.position.x, 3);
	}

	[Fact]
	public void ADragStopsAtItsBoxSnapsBackFirstAndThrowsARigidbody()
	{
		DragDrop item = null;
		Book.Open(p => item = Draggable(p));
		// Dragging far right stops at the box edge of 2, and the release gives the kinematic body
		// a positive x velocity. With RecolocateOnTouch, the next press puts the ball back at x 0
		// within that press frame.
		item.RecolocateOnTouch = true;
		item.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		Host.Press(512, 384, item.gameObject);
		Book.Frames(1);
		Host.Drag(900, 384);
		Book.Frames(1);
		Assert.Equal(2, item.transform.position.x, 3);
		Host.Release(900, 384);
		Book.Frames(1);
		Assert.True(item.rigidbody.velocity.x > 0);
		Host.Press(612, 384, item.gameObject);
		Book.Frames(1);
		Assert.Equal(0, item.transform.position.x, 3);
	}

	[Fact]
	public void DraggingPansTheCameraWithinItsLimitsAndATouchStopsItsAnimation()
	{
		MoveCamera pan = null;
		Book.Open(p =>
		{
			pan = Book.Camera(p).gameObject.AddComponent<MoveCamera>();
			pan.gameObject.AddComponent<Animation>().length = 10;
			pan.PanX = true;
			pan.Min_X = -0.05f;
			pan.Max_X = 0.05f;
		});
		// The camera's animation plays on its own until the first press stops it. Dragging the
		// pointer 200 pixels left moves the camera right, and the camera keeps gliding after
		// release. Over the next 120 frames it stays within Min_X and Max_X and ends short of the
		// right limit.
		Book.Frames(2);
		Assert.True(pan.animation.isPlaying);
		Host.Press(500, 400, null);
		Book.Frames(1);
		Assert.False(pan.animation.isPlaying);
		Host.Drag(300, 400);
		Book.Frames(5);
		float held = pan.transform.localPosition.x;
		Assert.True(held > 0);
		Host.Release(300, 400);
		Book.Frames(5);
		Assert.True(pan.transform.localPosition.x > held);
		for (int i = 0; i < 120; i++)
		{
			Book.Frames(1);
			Assert.InRange(pan.transform.localPosition.x, -0.05f, 0.05f);
		}
		Assert.True(pan.transform.localPosition.x < 0.05f);

		// With PauseMovement set, a press and a drag leave the camera where it was.
		pan.PauseMovement = true;
		float paused = pan.transform.localPosition.x;
		Host.Press(500, 400, null);
		Host.Drag(100, 400);
		Book.Frames(10);
		Assert.Equal(paused, pan.transform.localPosition.x);
	}

	[Fact]
	public void Slide3DragonsComeOutOneAtATimeAndEarnAStarEach()
	{
		Slide3_Dragon[] dragons = new Slide3_Dragon[3];
		Slide3_Dragon_Base gameplay = null;
		Book.Open(p =>
		{
			gameplay = Book.Add<Slide3_Dragon_Base>("Dragon_Gameplay", p);
			for (int i = 0; i < 3; i++)
			{
				dragons[i] = Book.Add<Slide3_Dragon>("Dragon" + i, p, typeof(Collider), typeof(Animator), typeof(AudioSource));
				dragons[i].FX_Own = Fx("Fire" + i);
				dragons[i].audio.clip = new AudioClip();
				Set(gameplay, "oDragon" + (i + 1), dragons[i]);
			}
		});
		// During the start frame the gameplay script takes Anim2 and Anim3 from the animators of
		// the dragons placed in oDragon2 and oDragon3.
		Assert.Same(dragons[1].GetComponent<Animator>(), gameplay.Anim2);
		Assert.Same(dragons[2].GetComponent<Animator>(), gameplay.Anim3);
		// After 0.9 s the second dragon is out, in its Enter animation with state 2.
		Book.Seconds(0.9f);
		Assert.True(Playing(dragons[1], "Enter"));
		Assert.Equal(2, dragons[1].state);

		// Touching the first dragon earns a star and sends the second one away with Exit. The
		// first one comes out 0.9 s later, so one dragon shows at a time.
		Book.Touch(dragons[0]);
		Assert.Equal(1, Book.Main.Score);
		Assert.True(Playing(dragons[1], "Exit"));
		Assert.False(Playing(dragons[0], "Enter"));
		Book.Seconds(0.9f);
		Assert.True(Playing(dragons[0], "Enter"));

		// A second touch of the same dragon plays Pressed, its fire and its sound but earns no new
		// star. A touch on another dragon earns the second star.
		Book.Touch(dragons[0]);
		Assert.Equal(1, Book.Main.Score);
		Assert.True(Playing(dragons[0], "Pressed"));
		Assert.True(dragons[0].FX_Own.particleSystem.isPlaying && dragons[0].audio.isPlaying);
		Book.Touch(dragons[1]);
		Assert.Equal(2, Book.Main.Score);
	}

	[Fact]
	public void Slide11TheDragonEatsTheFoodBroughtToItsMouth()
	{
		Slide11_Drac drac = null;
		Slide11_Food food = null;
		GameObject hint = null;
		Transform plate = null;
		Book.Open(p =>
		{
			Book.Camera(p).transform.localPosition = new Vector3(0, 0, -10);
			plate = Book.Obj("TargetReference", p).transform;
			drac = Book.Add<Slide11_Drac>("Drac_s11", p, typeof(Animator), typeof(Collider));
			drac.MouthReference = Book.Obj("Mouth", p);
			drac.Drac_Esfera = Book.Obj("Belly", p);
			// Mouth and belly both sit at x 8, the point the food has to reach.
			drac.MouthReference.transform.position = drac.Drac_Esfera.transform.position = new Vector3(8, 0, 0);
			drac.TutorialObject = hint = Book.Obj("Hint", p, typeof(MeshRenderer));
			drac.FX_Fire = Fx("Fire");
			drac.SoundDragon = Book.Obj("Roar", null, typeof(AudioSource));
			drac.SoundDragon.audio.clip = new AudioClip();
			drac.Slide11_tex1 = Book.Add<PageText>("FirstMeal", Book.Camera(p));
			Fx("FX_Tomate");
			// The food hangs from TargetReference at (-3, -2, 0), and that parent and local
			// position are where it must return after it is eaten.
			food = Book.Add<Slide11_Food>("Tomato", plate, typeof(Collider));
			food.transform.localPosition = new Vector3(-3, -2, 0);
		});
		// Holding the food makes the dragon look and fades the hint to alpha 0.2. Bringing the
		// food to the mouth starts Drac_Eat, both fire effects and the roar at a pitch from 0.5 to
		// 1.5, and keeps FirstMeal off.
		Host.Press(100, 384, food.gameObject);
		Book.Frames(2);
		Assert.True(Playing(drac, "Iddle_Looking"));
		Assert.Equal(0.2f, hint.renderer.material.color.a, 3);
		Host.Drag(900, 384);
		Book.Frames(1);
		Assert.True(Playing(drac, "Drac_Eat"));
		Assert.True(drac.FX_Fire.particleSystem.isPlaying && GameObject.Find("FX_Tomate").particleSystem.isPlaying);
		Assert.True(drac.SoundDragon.audio.isPlaying);
		Assert.InRange(drac.SoundDragon.audio.pitch, 0.5f, 1.5f);
		Assert.True(food.bEaten);
		Assert.False(drac.Slide11_tex1.activated);
		// About 1.1 s after release the dragon is back in Iddle and the food is back on its plate.
		// The dragon's collider is on again and the text shows.
		Host.Release(900, 384);
		Book.Seconds(1.1f);
		Assert.True(Playing(drac, "Iddle"));
		Assert.Same(plate, food.transform.parent);
		Assert.Equal(new Vector3(-3, -2, 0), food.transform.localPosition);
		Assert.True(drac.collider.enabled);
		Assert.True(drac.Slide11_tex1.activated);
	}

	[Fact]
	public void Slide13ItemsCannotBeTouchedWhileTheDragonIsPressed()
	{
		PageInteractive[] items = new PageInteractive[3];
		DragonScript13 dragon = null;
		Book.Open(p =>
		{
			dragon = Book.Add<DragonScript13>("Dragon13", p, typeof(Animator));
			for (int i = 0; i < 3; i++)
				Set(dragon, "Disable" + (i + 1), items[i] = Book.Add<PageInteractive>("Item" + i, p, typeof(Collider)));
		});
		// While the dragon's animator is in Pressed, each item in Disable1 to Disable3 has its
		// collider off and a touch does not register. Once the animator plays Iddle, touches count
		// again.
		dragon.animator.Play("Pressed");
		Book.Frames(1);
		Assert.All(items, i => Assert.False(i.collider.enabled));
		Book.Touch(items[0]);
		Assert.False(items[0].bTouched);
		dragon.animator.Play("Iddle");
		Book.Frames(1);
		Book.Touch(items[0]);
		Assert.True(items[0].bTouched);
	}

	[Fact]
	public void Slide16SwitchingTheLightsOffDarkensThePlaneAndShowsTheStars()
	{
		PageOnOff[] lights = new PageOnOff[5];
		PlanoOscuridad16 plane = null;
		GenericPage page = Book.Open(p =>
		{
			plane = Book.Add<PlanoOscuridad16>("Plane", p, typeof(MeshRenderer), typeof(Collider));
			for (int i = 0; i < 5; i++)
			{
				Set(plane, "Element" + (i + 1), lights[i] = Book.Add<PageOnOff>("Light" + i, p, typeof(Collider), typeof(Animator)));
				Set(plane, "Elemente" + (i + 1) + "Force", 0.2f);
				// i % 3 + 1 gives 1, 2, 3, 1, 2, so text1 ends up holding Text3 and text2 holds
				// Text4.
				Set(plane, "text" + (i % 3 + 1), Book.Add<PageText>("Text" + i, Book.Camera(p), typeof(Collider)));
			}
			plane.StarsFallingFX = Fx("StarsFalling");
		});
		// One light turned off, with a force of 0.2, brings the plane's alpha to about 0.2 within
		// a second. All five off show text2 and text3, start the falling stars and hide both page
		// arrows.
		Book.Touch(lights[0]);
		Assert.False(lights[0].StateOn);
		Assert.True(Playing(lights[0], "Off"));
		Book.Seconds(1);
		Assert.Equal(0.2f, plane.renderer.material.color.a, 1);
		for (int i = 1; i < 5; i++)
			Book.Touch(lights[i]);
		Assert.True(plane.text2.enabled && plane.text3.enabled);
		Assert.True(plane.StarsFallingFX.particleSystem.isPlaying);
		Assert.False(page.Forward_GAO.activeSelf || page.BackWard_GAO.activeSelf);
		// A frame later the star icon sits at (0.5, 0.35). Deactivating the page sends the icon
		// and the counter back to y 0.92.
		Book.Frames(1);
		Assert.Equal(new Vector3(0.5f, 0.35f, 0), GameObject.Find("StarGuiTexture").transform.position);
		page.Activate(false);
		Assert.Equal(new Vector3(0.05f, 0.92f, 0), GameObject.Find("StarGuiTexture").transform.position);
		Assert.Equal(new Vector3(0.055f, 0.92f, 0), GameObject.Find("Stars_Counter").transform.position);
	}
}
