/*
 * Builds small scenes with Scene.Root, Child and Add, activates them and steps FrameLoop. It then
 * checks each rendering component's output: the passes recorded in Graphics.passes, texture sizes,
 * mesh data and material values. It does not derive from SceneTest, so no first scene or player is
 * built.
 */
using System.Linq;
using elbeRo.Rendering;
using elbeRo.StaticHelper;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// The rendering components on the frame loop: image effects, the reflection cubemap, trails, mesh combining,
/// the blob shadow, render queues and texture animation.
/// </summary>
public class RenderingComponentTests
{
	public RenderingComponentTests()
	{
		// FrameLoop.Reset runs before each test, as it does in SceneTest.
		FrameLoop.Reset();
	}

	static Camera MainCamera()
	{
		var go = Scene.Root("Main Camera");
		// MainCamera is the tag that Unity's Camera.main looks for.
		go.tag = "MainCamera";
		return Scene.Add<Camera>(go);
	}

	static Mesh Quad()
	{
		// A unit quad at the origin with vertices 0 to 3 at (0,0), (1,0), (0,1) and (1,1), split
		// into two triangles.
		return new Mesh
		{
			vertices = new[] { Vector3.zero, Vector3.right, Vector3.up, new Vector3(1f, 1f, 0f) },
			triangles = new[] { 0, 2, 1, 2, 3, 1 }
		};
	}

	static void AssertSize(Object texture, int width, int height)
	{
		// Width and height go into one Vector2 so a single assert reports both.
		var t = (RenderTexture)texture;
		Assert.Equal(new Vector2(width, height), new Vector2(t.width, t.height));
	}

	static void AssertNear(Vector3 expected, Vector3 actual)
	{
		// Compares by distance with a 1e-4 tolerance because trail vertices come from accumulated
		// float sums.
		Assert.True(Vector3.Distance(expected, actual) < 1e-4f, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void BlurAndFluidEffectsRunTheirPassesOnTheCamerasImage()
	{
		var camera = MainCamera();
		Scene.Add<BlurImageEffect>(camera.gameObject);
		Scene.Add<FluidImageEffect>(camera.gameObject, "strength", 30f);
		Scene.Activate(camera.gameObject);
		FrameLoop.Step();

		var p = Graphics.passes;
		// Passes 0 and 1 are the fluid pre-renders, 2 to 4 the blur chain, 5 and 6 the fluid's two
		// screen passes, and 7 the foreground camera.
		Assert.Equal(8, p.Count);
		// OnPreCull: the fluid's colour and refraction cameras render into screen-sized textures.
		Assert.Equal("fluidColorCamera", p[0].source.name);
		Assert.Equal("fluidRefractionCamera", p[1].source.name);
		// 1920 × 1080 is the screen size in this run; the blur's buffer below is half of it, 960 ×
		// 540.
		AssertSize(p[0].target, 1920, 1080);
		AssertSize(p[1].target, 1920, 1080);
		// The camera's image, blurred through a half-size texture, goes on to the fluid effect.
		Assert.Same(camera, p[2].source);
		Assert.Same(p[2].target, p[3].source);
		AssertSize(p[3].target, 960, 540);
		Assert.Same(p[3].target, p[4].source);
		Assert.Same(p[4].target, p[5].source);
		// The fluid refracts it onto the screen with the refraction texture, then lays the colour layer on top.
		Assert.Null(p[5].target);
		Assert.Same(p[1].target, p[5].material.GetTexture("_WaterMap"));
		Assert.Equal(30f, p[5].material.GetFloat("_BumpAmt"));
		Assert.Same(p[0].target, p[6].source);
		Assert.Null(p[6].target);
		// The colour layer is laid over the screen at alpha 0.25.
		Assert.Equal(0.25f, p[6].material.GetColor("_Color").a);
		// The foreground camera draws last.
		Assert.Equal("forgroundCamera", p[7].source.name);
	}

	[Fact]
	public void FluidRenderTargetTakesTheCamerasImageIntoItsTextureWhileOn()
	{
		var main = MainCamera();
		var water = Scene.Add<Camera>(Scene.Root("Water Camera"));
		// A depth of -1 orders the water camera before the main camera, which has the default
		// depth 0.
		water.depth = -1f;
		var target = Scene.Add<FluidRenderTarget>(water.gameObject);
		Scene.Activate(main.gameObject, water.gameObject);
		FrameLoop.Step();

		// Turning the target on makes the main camera render a depth texture.
		Assert.Equal(DepthTextureMode.Depth, main.depthTextureMode);
		var texture = target.renderTexture;
		AssertSize(texture, 1920, 1080);
		Assert.True(texture.IsCreated());
		Assert.Same(texture, water.targetTexture);
		// At least one pass copies a RenderTexture into the target texture.
		Assert.Contains(Graphics.passes, pass => pass.target == texture && pass.source is RenderTexture);

		// With useRenderTarget off, the water camera draws to the screen again with a
		// full-viewport rect, and no pass writes into the texture.
		target.useRenderTarget = false;
		FrameLoop.Step();
		Assert.Null(water.targetTexture);
		Assert.Equal(new Rect(0f, 0f, 1f, 1f), water.rect);
		Assert.DoesNotContain(Graphics.passes, pass => pass.target == texture);

		// Destroying the camera's object releases the texture, so IsCreated is false after the
		// next step.
		Object.Destroy(water.gameObject);
		FrameLoop.Step();
		Assert.False(texture.IsCreated());
	}

	[Fact]
	public void ReflectionCubemapIsRenderedFromItsTargetAtTheQualitysSize()
	{
		var staticCubemap = new Texture2D();
		var pond = Scene.Root("Pond");
		var water = Scene.Add<MeshRenderer>(Scene.Child(pond, "Water"));
		water.sharedMaterial = new Material(Shader.Find("Reflective"));
		var centre = Scene.Child(pond, "Centre").transform;
		centre.localPosition = new Vector3(0f, 2f, 5f);
		// textureSize 0 leaves the size to GameQualitySettings.realtimeReflectionQuality, which
		// the finally block below restores to 128.
		var reflection = Scene.Add<GenerateReflectionCubemap>(pond, "useRealtimeReflection", true, "textureSize", 0,
			"renderers", new Renderer[] { water }, "staticCubemap", staticCubemap, "target", centre, "clearFlags", CameraClearFlags.Skybox);
		Scene.Activate(pond);
		try
		{
			FrameLoop.Step();
			// The water's material instance receives the cubemap under _Cube.
			var cubemap = (RenderTexture)water.material.GetTexture("_Cube");
			AssertSize(cubemap, 128, 128);
			Assert.True(cubemap.isCubemap);
			var camera = reflection.CubeMapCamera;
			Assert.Equal(centre.position, camera.transform.position);
			// The cubemap camera stays disabled, yet its render still appears as a pass into the
			// cubemap.
			Assert.False(camera.enabled);
			Assert.NotNull(camera.GetComponent<Skybox>());
			Assert.Contains(Graphics.passes, p => p.source == camera && p.target == cubemap);

			// A new quality size makes a new texture; the camera follows its target.
			GameQualitySettings.realtimeReflectionQuality = 64;
			pond.transform.position = new Vector3(10f, 0f, 0f);
			FrameLoop.Step();
			var smaller = (RenderTexture)water.material.GetTexture("_Cube");
			AssertSize(smaller, 64, 64);
			// The old texture has been destroyed, and Unity's Object bool conversion is false for
			// destroyed objects.
			Assert.False(cubemap);
			// Centre's local (0, 2, 5) plus the pond at (10, 0, 0) gives (10, 2, 5).
			Assert.Equal(new Vector3(10f, 2f, 5f), camera.transform.position);
			Assert.Contains(Graphics.passes, p => p.source == camera && p.target == smaller);

			// Switched off, the renderers get the static cubemap back.
			reflection.enabled = false;
			Assert.Same(staticCubemap, water.material.GetTexture("_Cube"));
		}
		finally
		{
			// The quality value is static, so it is restored in finally to keep it from carrying
			// into other tests.
			GameQualitySettings.realtimeReflectionQuality = 128;
		}
	}

	[Fact]
	public void CombineMeshesMergesItsChildrenIntoOneMesh()
	{
		var fence = Scene.Root("Fence");
		fence.transform.position = new Vector3(100f, 0f, 0f);
		var material = new Material(Shader.Find("Diffuse"));
		for (int i = 0; i < 2; i++)
		{
			var plank = Scene.Child(fence, "Plank" + i);
			// Planks sit at local x 0 and 2, scaled 3 on y, under a fence placed at world x 100.
			plank.transform.localPosition = new Vector3(2f * i, 0f, 0f);
			plank.transform.localScale = new Vector3(1f, 3f, 1f);
			Scene.Add<MeshFilter>(plank).sharedMesh = Quad();
			Scene.Add<MeshRenderer>(plank).sharedMaterial = material;
		}
		Scene.Add<CombineMeshes>(fence);
		Scene.Activate(fence);

		var mesh = fence.GetComponent<MeshFilter>().sharedMesh;
		// The second quad's indices are offset by the first quad's 4 vertices, so 0,2,1 becomes
		// 4,6,5.
		Assert.Equal(new[] { 0, 2, 1, 2, 3, 1, 4, 6, 5, 6, 7, 5 }, mesh.triangles);
		// Vertices are in the fence's local space, so its world x of 100 does not appear. Plank 1
		// starts at x 2, giving (2,0,0), and its (1,1) corner scaled 3 on y gives (3,3,0).
		Assert.Equal(new Vector3(2f, 0f, 0f), mesh.vertices[4]);
		Assert.Equal(new Vector3(3f, 3f, 0f), mesh.vertices[7]);
		Assert.Same(material, fence.GetComponent<MeshRenderer>().sharedMaterial);
		// Skip(1) drops the fence's own transform; every child is deactivated after the merge.
		Assert.All(fence.GetComponentsInChildren<Transform>(true).Skip(1), t => Assert.False(t.gameObject.activeSelf));
	}

	[Fact]
	public void TrailRenderersBuildTheirMeshFromThePathAndFadeOut()
	{
		var fade = new Gradient();
		// Alpha runs from 1 at a section's birth to 0 at the end of its life.
		fade.SetKeys(new[] { new GradientColorKey(Color.white, 0f) }, new[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(0f, 1f) });
		var extended = Scene.Root("Extended");
		Scene.Add<ExtendedTrailRenderer>(extended, "endWidth", 0f, "gradient", fade);
		var advanced = Scene.Root("Advanced");
		Scene.Add<AdvancedTrailRenderer>(advanced, "endWidth", 0f, "gradient", fade);
		var trails = new[] { extended, advanced };
		Scene.Activate(trails);

		// 0.2 along x a frame for 0.5 s.
		for (int i = 0; i < 25; i++)
		{
			foreach (var go in trails)
				go.transform.position += new Vector3(0.2f, 0f, 0f);
			FrameLoop.Step();
		}
		foreach (var go in trails)
		{
			var mesh = go.GetComponent<MeshFilter>().sharedMesh;
			// 25 sections, two vertices each, a quad between neighbours.
			Assert.Equal(24 * 6, mesh.triangles.Length);
			// The head, at the object, is a full width across; the tail has aged 0.48 s of 2.
			AssertNear(Vector3.zero, (mesh.vertices[48] + mesh.vertices[49]) * 0.5f);
			// An end width of 0 narrows sections with age. The tail has aged 24 frames of 0.02 s,
			// 0.48 s of 2, so its width and its gradient alpha are both 1 − 0.48/2 = 0.76.
			Assert.Equal(1f, Vector3.Distance(mesh.vertices[48], mesh.vertices[49]), 4);
			// 25 steps of 0.2 put the object at x 5. The oldest section was recorded after the
			// first move, at x 0.2, so it sits 4.8 behind in local space.
			AssertNear(new Vector3(-4.8f, 0f, 0f), (mesh.vertices[0] + mesh.vertices[1]) * 0.5f);
			Assert.Equal(0.76f, Vector3.Distance(mesh.vertices[0], mesh.vertices[1]), 4);
			Assert.Equal(1f, mesh.colors[48].a, 4);
			Assert.Equal(0.76f, mesh.colors[0].a, 4);
		}

		// At rest the sections die after their time and the mesh is empty.
		FrameLoop.Run(2f);
		foreach (var go in trails)
			Assert.Empty(go.GetComponent<MeshFilter>().sharedMesh.triangles);
	}

	[Fact]
	public void ShadowControllerKeepsTheProjectorUnderItsTarget()
	{
		var dog = Scene.Root("Dog");
		var body = Scene.Add<SkinnedMeshRenderer>(dog);
		body.sharedMesh = Quad();
		// Bounds are recalculated so the skinned mesh's centre is known: (0.5, 0.5, 0) for the
		// quad.
		body.sharedMesh.RecalculateBounds();
		var shadow = Scene.Root("Shadow");
		Scene.Add<Projector>(shadow);
		Scene.Add<PetHotel.Camera.ShadowController>(shadow, "target", dog.transform, "lightDirection", new Vector3(1f, 0f, 0f),
			"strength", 2f, "positionOffset", new Vector3(0f, 1f, 0f));
		Scene.Activate(dog, shadow);

		dog.transform.position = new Vector3(3f, 0f, 4f);
		FrameLoop.Step();
		// The projector goes to the target's bounds centre plus lightDirection × strength plus
		// positionOffset: (3.5, 0.5, 4) + (2, 0, 0) + (0, 1, 0) = (5.5, 1.5, 4). The second move
		// gives (-2.5, 0.5, 0) + (2, 1, 0) = (-0.5, 1.5, 0).
		Assert.Equal(new Vector3(5.5f, 1.5f, 4f), shadow.transform.position);
		dog.transform.position = new Vector3(-3f, 0f, 0f);
		FrameLoop.Step();
		Assert.Equal(new Vector3(-0.5f, 1.5f, 0f), shadow.transform.position);
	}

	[Fact]
	public void ChangeRenderQueueSetsItsQueueAndRestoresTheSharedMaterials()
	{
		var material = new Material(Shader.Find("Transparent")) { renderQueue = 3000 };
		var glass = Scene.Root("Glass");
		var renderer = Scene.Add<MeshRenderer>(glass);
		renderer.sharedMaterial = material;
		var change = Scene.Add<ChangeRenderQueue>(glass, "offset", true, "renderQueue", 10, "useSharedMaterial", false);
		Scene.Activate(glass);

		// offset true adds 10 to the original 3000 on a copy of the material, because
		// useSharedMaterial is false; the shared material keeps 3000.
		Assert.Equal(3010, renderer.sharedMaterial.renderQueue);
		Assert.Equal(3000, material.renderQueue);
		change.RenderQueue = -5;
		// Setting RenderQueue re-applies at once from the original value: 3000 − 5 = 2995, not
		// 3010 − 5.
		Assert.Equal(2995, renderer.sharedMaterial.renderQueue);

		change.enabled = false;
		// Disabling the component puts the original shared material back on the renderer.
		Assert.Same(material, renderer.sharedMaterial);
	}

	[Fact]
	public void AnimatedTexturesScrollAndStepThroughTheSheetFromTheTopRow()
	{
		var water = Scene.Root("Water");
		Scene.Add<MeshRenderer>(water).sharedMaterial = new Material(Shader.Find("Diffuse"));
		Scene.Add<AnimatedTexture>(water, "speed", new Vector2(0.5f, 0f));
		var fire = Scene.Root("Fire");
		var sheet = Scene.Add<MeshRenderer>(fire).sharedMaterial = new Material(Shader.Find("Diffuse"));
		Scene.Add<AnimatedTextureSheet>(fire, "fps", 11f, "width", 2, "height", 2, "wrapeMode", WrapMode.ClampForever);
		Scene.Activate(water, fire);

		// 2 x 2 cells, a new one every fifth frame: the top row left to right, then the bottom row, then it holds the last.
		Assert.Equal(new Vector2(0.5f, 0.5f), sheet.mainTextureScale);
		// Offsets start at y 0.5 because the top row comes first and UV space has its origin at
		// the bottom left.
		var offsets = new[] { new Vector2(0f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0f, 0f), new Vector2(0.5f, 0f), new Vector2(0.5f, 0f) };
		foreach (var offset in offsets)
		{
			Assert.Equal(offset, sheet.mainTextureOffset);
			FrameLoop.Run(0.1f);
		}

		// 0.5 a second over 2.5 s wraps round once.
		FrameLoop.Run(2f);
		// The offset is compared after wrapping: 1.25 reads as 0.25, with three decimals allowed
		// for frame-step rounding.
		Assert.Equal(0.25f, water.GetComponent<Renderer>().sharedMaterial.mainTextureOffset.x, 3);
	}
}
