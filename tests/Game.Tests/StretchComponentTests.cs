using elbeRo;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// The stretch components fitting their object to a container widget, each on the axes its style names.
/// </summary>
public class StretchComponentTests
{
	public StretchComponentTests()
	{
		FrameLoop.Reset();
	}

	static GameObject Child(GameObject parent, string name, float x, float y)
	{
		var go = Scene.Child(parent, name);
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	[Fact]
	public void EachStretcherFitsItsTargetToTheContainerOnTheAxesSet()
	{
		var panel = Scene.Root("Panel");
		// The container: 300 x 120 around (100, 50), so its rect runs from (-50, -10) to (250, 110).
		var container = Child(panel, "Background", 100f, 50f);
		Scene.Add<UIWidget>(container, "mWidth", 300, "mHeight", 120);

		var widget = Scene.Add<UIWidget>(Child(panel, "Widget", 0f, -40f), "mWidth", 50, "mHeight", 20);
		Scene.Add<UIStretchWidget>(widget.gameObject, "container", container, "style", UIStretch.Style.Horizontal);

		var box = Scene.Add<UIStretchBoxCollider>(Child(panel, "Box", 20f, 10f), "container", container, "style", UIStretch.Style.Vertical).GetComponent<BoxCollider>();

		var clip = Scene.Add<UIPanel>(Child(panel, "Clip", 0f, 0f));
		Scene.Add<UIStretchPanel>(clip.gameObject, "container", container, "style", UIStretch.Style.BasedOnHeight);

		var sprite = Scene.Add<UISprite>(Child(panel, "Sprite", 0f, 0f), "mPivot", UIWidget.Pivot.Left);
		Scene.Add<UIStretchSlicedSprite>(sprite.gameObject, "container", container, "marginLeft", 10f, "marginRight", 5f, "marginTop", 4f, "marginBottom", 6f);

		var texture = Scene.Add<UITexture>(Child(panel, "Texture", 0f, 0f));
		Scene.Add<UIStretchTexture>(texture.gameObject, "container", container);

		var box2D = Scene.Add<UIStretchBoxCollider2D>(Child(panel, "Box2D", 0f, 0f), "container", container, "style", UIStretch.Style.Horizontal).GetComponent<BoxCollider2D>();
		var circle = Scene.Add<UIStretchCircleCollider2D>(Child(panel, "Circle", 0f, 0f), "container", container).GetComponent<CircleCollider2D>();
		var sphere = Scene.Add<UIStretchSphereCollider>(Child(panel, "Sphere", 0f, 0f), "container", container, "style", UIStretch.Style.Vertical).GetComponent<SphereCollider>();

		Scene.Activate(panel);
		FrameLoop.RunFrames(3);

		// Horizontal: the width and x follow the container, the height and y stay.
		Assert.Equal(300, widget.width);
		Assert.Equal(20, widget.height);
		Assert.Equal(new Vector3(100f, -40f, 0f), widget.transform.localPosition);

		// In the collider's own space, which sits at (20, 10): only y follows.
		Assert.Equal(new Vector3(1f, 120f, 1f), box.size);
		Assert.Equal(new Vector3(0f, 40f, 0f), box.center);

		// BasedOnHeight: a square of the container's height on its centre.
		Assert.Equal(new Vector4(100f, 50f, 120f, 120f), clip.baseClipRegion);

		// The rect grown by the margins, through the transform's scale; the left edge on the rect's.
		Assert.Equal(new Vector3(315f, 130f, 1f), sprite.transform.localScale);
		Assert.Equal(new Vector3(-60f, 51f, 0f), sprite.transform.localPosition);

		Assert.Equal(new Vector2(100f, 100f), new Vector2(texture.width, texture.height));

		Assert.Equal(new Vector2(300f, 1f), box2D.size);
		Assert.Equal(new Vector2(100f, 0f), box2D.offset);
		// Both: the circle covers the whole rect.
		Assert.Equal(150f, circle.radius);
		Assert.Equal(new Vector2(100f, 50f), circle.offset);
		Assert.Equal(60f, sphere.radius);
		Assert.Equal(new Vector3(0f, 50f, 0f), sphere.center);
	}
}
