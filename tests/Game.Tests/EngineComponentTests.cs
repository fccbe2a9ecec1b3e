/*
 * Tests the engine components by building objects through Scene, activating them and driving whole
 * frames with FrameLoop. Each test then checks the results that frames leave behind: transforms,
 * child objects, PNG files on disk, or messages collected by the TouchRecorder class at the end.
 * Scene.Add passes any trailing arguments in name/value pairs, which set the component's fields
 * before Scene.Activate starts the objects. The screenshot test points HOME at a temporary folder
 * and puts it back in a finally block, so it leaves nothing behind.
 */
using System;
using System.IO;
using Host;
using NtpServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The studio's components and helpers that the engine runs: transforms, particles, screenshots, touches,
/// items and network time.
/// </summary>
public class EngineComponentTests
{
	public EngineComponentTests()
	{
		// xUnit builds a new instance for each test, so this runs before every test and keeps
		// frame-loop state from one test out of the next.
		FrameLoop.Reset();
	}

	static void AssertNear(Vector3 expected, Vector3 actual)
	{
		// The check uses a distance tolerance instead of exact equality, because rotations and the
		// limb solve leave float rounding; the message shows both vectors.
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", got " + actual);
	}

	static Camera MainCamera(Vector3 position)
	{
		var go = Scene.Root("Main Camera");
		// Unity finds the main camera by this tag, so components looking for it need it set.
		go.tag = "MainCamera";
		go.transform.position = position;
		return Scene.Add<Camera>(go);
	}

	[Fact]
	public void TransformComponentsFaceTheCameraHoldTheirAxesAndReachWithTheArm()
	{
		var camera = MainCamera(new Vector3(0f, 0f, -10f));
		var tree = Scene.Root("Tree");
		Scene.Add<Billboard>(tree, "constrain", Billboard.Constrain.Y);
		tree.transform.position = new Vector3(0f, 0f, 0f);

		var crate = Scene.Root("Crate");
		crate.transform.position = new Vector3(1f, 2f, 3f);
		Scene.Add<ConstrainTransform>(crate, "constraints", ConstrainTransform.TransformConstraints.FreezePositionY | ConstrainTransform.TransformConstraints.FreezeScaleX);

		// A two-bone arm along -x (the rig's bone axis), one unit each, with a fingertip half a unit past the wrist.
		var shoulder = Scene.Root("Shoulder");
		var elbow = Scene.Child(shoulder, "Elbow");
		elbow.transform.localPosition = new Vector3(-1f, 0f, 0f);
		var wrist = Scene.Child(elbow, "Wrist");
		wrist.transform.localPosition = new Vector3(-1f, 0f, 0f);
		var tip = Scene.Child(wrist, "Tip");
		tip.transform.localPosition = new Vector3(-0.5f, 0f, 0f);
		var hint = Scene.Root("ElbowHint");
		hint.transform.position = new Vector3(0f, 5f, 0f);
		var target = Scene.Root("Target");
		// The arm reaches 1 + 1 + 0.5 = 2.5 units from the shoulder at the origin, and the target
		// is only √2 ≈ 1.41 away, so it can be reached with a bend.
		target.transform.position = new Vector3(1f, 0f, 1f);
		Scene.Add<InverseKinematicLimb>(shoulder, "target", target.transform, "upperArm", shoulder.transform,
			"forearm", elbow.transform, "wrist", wrist.transform, "elbowWeight", hint.transform, "offset", tip.transform);
		Scene.Activate(camera.gameObject, tree, crate, shoulder, hint, target);

		// These moves come after activation, so the components see them as later changes to undo
		// or follow.
		camera.transform.position = new Vector3(10f, 5f, 0f);
		crate.transform.position = new Vector3(4f, 7f, 6f);
		crate.transform.localScale = new Vector3(2f, 2f, 2f);
		// Ten frames give the limb solve and the constraints time to settle.
		FrameLoop.RunFrames(10);

		// The tree turns to the camera around its upright axis only.
		AssertNear(Vector3.right, tree.transform.forward);
		// Frozen position Y keeps the y of 2 it had at activation, so (4, 7, 6) becomes (4, 2, 6);
		// frozen scale X pulls 2 back to 1.
		AssertNear(new Vector3(4f, 2f, 6f), crate.transform.position);
		AssertNear(new Vector3(1f, 2f, 2f), crate.transform.localScale);
		// The arm bends, the elbow towards its hint, until the fingertip is on the target.
		Assert.True(Vector3.Distance(target.transform.position, tip.transform.position) < 0.01f);
		// The hint is at y = 5, so the elbow bends upward instead of downward.
		Assert.True(elbow.transform.position.y > 0.1f);
	}

	[Fact]
	public void ParticleComponentsShowTheParticlesAndGoWhenTheSystemDies()
	{
		var prefab = new GameObject("Spark");
		prefab.SetActive(false);
		var fountain = Scene.Root("Fountain");
		var system = Scene.Add<ParticleSystem>(fountain);
		Scene.Add<GameObjectParticleRenderer>(fountain, "prefab", prefab, "rotationAxis", Vector3.up);
		Scene.Activate(fountain);

		var particles = new[]
		{
			new ParticleSystem.Particle { position = new Vector3(1f, 2f, 0f), rotation = 90f, size = 2f },
			new ParticleSystem.Particle { position = new Vector3(0f, 3f, 0f), size = 0.5f },
		};
		system.SetParticles(particles, 2);
		FrameLoop.Step();
		Assert.Equal(2, fountain.transform.childCount);
		var first = fountain.transform.GetChild(0);
		Assert.True(first.gameObject.activeSelf);
		AssertNear(new Vector3(1f, 2f, 0f), first.position);
		// A 90-degree rotation about up turns the forward axis (0, 0, 1) into +x.
		AssertNear(Vector3.right, first.forward);
		// Particle size 2 becomes a uniform scale of 2.
		Assert.Equal(Vector3.one * 2f, first.localScale);

		system.SetParticles(particles, 1);
		FrameLoop.Step();
		// The second child stays under the fountain and is only deactivated, so the copies are
		// reused rather than destroyed.
		Assert.False(fountain.transform.GetChild(1).gameObject.activeSelf);

		// A pooled effect goes back to the pool once dead; one with PsysAutoDestruct is destroyed.
		var puff = Scene.Root("Puff");
		var puffSystem = Scene.Add<ParticleSystem>(puff);
		puffSystem.loop = false;
		puffSystem.duration = 0.5f;
		puffSystem.startLifetime = 0.5f;
		Scene.Add<PoolParticleSystem>(puff);
		var smoke = Scene.Root("Smoke");
		var smokeSystem = Scene.Add<ParticleSystem>(smoke);
		smokeSystem.loop = false;
		smokeSystem.duration = 0.5f;
		smokeSystem.startLifetime = 0.5f;
		smokeSystem.Play();
		Scene.Add<PsysAutoDestruct>(smoke);
		Scene.Activate(puff, smoke);
		// With a duration and lifetime of 0.5, both effects are still alive here; after 1.1
		// seconds in all, they are dead.
		FrameLoop.Run(0.5f);
		Assert.True(puff.activeSelf);
		Assert.True(smoke);

		FrameLoop.Run(0.6f);
		Assert.False(puff.activeSelf);
		Assert.True(GameObjectPool.Contains(puff));
		Assert.False(puffSystem.isPlaying);
		Assert.False(smoke);
	}

	[Fact]
	public void ScreenshotsAreNumberedPngsInTheProductsPicturesFolder()
	{
		string home = Environment.GetEnvironmentVariable("HOME");
		string folder = Path.Combine(Path.GetTempPath(), "shots-" + Guid.NewGuid().ToString("N"));
		// On Unix, .NET takes the pictures folder from HOME, so the files land in HOME's Pictures
		// folder inside the temporary one.
		Environment.SetEnvironmentVariable("HOME", folder);
		Directory.CreateDirectory(Path.Combine(folder, "Pictures"));
		try
		{
			// The scene's display and orientation helpers sit on the camera and do nothing by themselves.
			var camera = MainCamera(Vector3.zero);
			Scene.Add<ScreenshotCreator>(camera.gameObject);
			Scene.Add<DetectLeaksDisplay>(camera.gameObject);
			Scene.Add<FixKindleFireOrientation>(camera.gameObject);
			Scene.Activate(camera.gameObject);

			Screen.SetResolution(64, 32, false);
			// At 64 by 32, a factor of 2 gives a 128 by 64 image and a factor of 1 gives 64 wide;
			// the calls number the files _001 and _002.
			ScreenshotCreator.PerformScreenshot(true, "Shot", 2);
			FrameLoop.Step();
			ScreenshotCreator.PerformScreenshot(true, "Shot", 1);
			FrameLoop.Step();

			string pictures = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), elbeRo.RuntimePlayerSettings.ProductName);
			var first = File.ReadAllBytes(Path.Combine(pictures, "Shot_001.png"));
			var second = File.ReadAllBytes(Path.Combine(pictures, "Shot_002.png"));
			// The PNG header gives width and height, big-endian, at bytes 16 and 20.
			Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, first[..4]);
			// Each size is four bytes, but values under 65536 fit in the last two; for example,
			// 0x00 0x80 gives 128.
			Assert.Equal(128, first[18] << 8 | first[19]);
			Assert.Equal(64, first[22] << 8 | first[23]);
			Assert.Equal(64, second[18] << 8 | second[19]);
		}
		finally
		{
			// Resolution and HOME are global, so they are reset here even when an assert fails.
			Screen.SetResolution(1920, 1080, true);
			Environment.SetEnvironmentVariable("HOME", home);
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
		}
	}

	[Fact]
	public void TouchManagerTellsTheObjectsAFingerCrossesAndASwipeFollowsIt()
	{
		var camera = MainCamera(new Vector3(0f, 0f, -10f));
		var ball = Scene.Root("Ball");
		Scene.Add<BoxCollider>(ball);
		var recorder = Scene.Add<TouchRecorder>(ball);
		Scene.Activate(camera.gameObject, ball);

		var touches = new TouchManager();
		Swipe swipe = null;
		touches.OnTouchBegin += t =>
		{
			swipe = ObjectPoolManager.CreateObject<Swipe>();
			swipe.FingerId = t.fingerId;
			swipe.FirstUpdate(t.position);
		};
		touches.OnTouchMoved += t =>
		{
			swipe.Update();
			swipe.Position = t.position;
		};

		FrameLoop.Step();
		var centre = camera.WorldToScreenPoint(Vector3.zero);
		// The ball sits at the screen centre, and the finger runs from 500 px left of it to 500 px
		// right, which is the 1000 checked below.
		Input.SetTouches(new Touch { fingerId = 3, position = new Vector2(centre.x - 500f, centre.y), phase = TouchPhase.Began });
		FrameLoop.Step();
		Input.SetTouches(new Touch { fingerId = 3, position = centre, phase = TouchPhase.Moved });
		FrameLoop.Step();
		Input.SetTouches(new Touch { fingerId = 3, position = new Vector2(centre.x + 500f, centre.y), phase = TouchPhase.Moved });
		FrameLoop.Step();
		Input.SetTouches(new Touch { fingerId = 3, position = new Vector2(centre.x + 500f, centre.y), phase = TouchPhase.Ended });
		FrameLoop.Step();

		// One pass across the collider gives one message of each kind, in this order.
		Assert.Equal(new[] { "OnTouchEnter", "OnTouchMove", "OnTouchExit" }, recorder.Received);
		Assert.True(swipe.IsValid);
		Assert.Equal(1000f, swipe.distanceFromStart, 2);
		Assert.Equal(new Vector2(500f, 0f), swipe.Velocity);
		Assert.Equal(0.04f, swipe.Duration, 4);

		// Paused, the fingers are not followed.
		Assert.True(touches.Pause());
		Input.SetTouches(new Touch { fingerId = 4, position = centre, phase = TouchPhase.Began });
		FrameLoop.Step();
		Input.SetTouches(new Touch { fingerId = 4, position = new Vector2(centre.x + 500f, centre.y), phase = TouchPhase.Moved });
		FrameLoop.Step();
		Assert.Equal(3, recorder.Received.Count);
	}

	[Fact]
	public void ItemManagerFindsItemsById()
	{
		var items = new ItemManager<Treat>();
		var bone = new Treat { Id = 1, Name = "Bone" };
		items.Add(bone);
		items.Add(new Treat { Id = 2, Name = "Fish" });
		Assert.Same(bone, items.GetItem(1));
		// An unknown id gives null instead of an exception.
		Assert.Null(items.GetItem(3));

		items.Remove(bone);
		Assert.Null(items.GetItem(1));
		// Two items of one id make the lookup fail.
		items.Add(new Treat { Id = 2, Name = "Carrot" });
		// Fish and Carrot share id 2.
		Assert.Throws<InvalidOperationException>(() => items.GetItem(2));
	}

	[Fact]
	public void NetworkTimeComesFromTheTimeServerAsked()
	{
		// Disposing the responder at the end of the using block stops it. The responder answers
		// with a time three hours ahead.
		using (new NtpResponder(TimeSpan.FromHours(3)))
		{
			var time = NTPHelper.GetNetworkTime("127.0.0.1");
			Assert.Equal(DateTimeKind.Local, time.Kind);
			// The result is local time, and a two-second window allows for the round trip and the
			// clock read.
			Assert.InRange((time - DateTime.Now.AddHours(3)).TotalSeconds, -2, 2);
		}
	}

	/// <summary>
	/// A minimal item; only Id matters to the lookups above.
	/// </summary>
	class Treat : IItem
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public bool Stackable { get; set; }
	}
}

/// <summary>
/// Notes the touch messages an object receives.
/// </summary>
public class TouchRecorder : MonoBehaviour
{
	/// <summary>
	/// The list keeps messages in the order they arrive, so the test can compare the whole
	/// sequence.
	/// </summary>
	public readonly System.Collections.Generic.List<string> Received = new System.Collections.Generic.List<string>();

	/// <summary>
	/// These handlers are private and not called here; they are reached by name, so renaming one
	/// stops it being recorded.
	/// </summary>
	void OnTouchEnter(Touch touch) { Received.Add("OnTouchEnter"); }
	void OnTouchMove(Touch touch) { Received.Add("OnTouchMove"); }
	void OnTouchExit(Touch touch) { Received.Add("OnTouchExit"); }
}
