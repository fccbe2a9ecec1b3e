/*
 * Takes a PNG screenshot into the user's Pictures folder. An optional subfolder is named after the
 * product name, and files are numbered so that earlier shots are never overwritten. KeyState pairs
 * a key with a State value so that a key combination can be described in data.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using elbeRo;

using Object = UnityEngine.Object;
using System.IO;



#region ### elbeRo : METADATA ###
#endregion ### END : METADATA ###

[AddComponentMenu("ELBERO/General/ScreenshotCreator")]
public class ScreenshotCreator : CachedMonoBehaviour {

	/// <summary>
	/// Serializable lets Unity show and save the keyCombination array in the inspector.
	/// </summary>
	[Serializable] 
	public class KeyState {
		public KeyCode key;
		public State state;

		public KeyState(KeyCode key, State state) {
			this.key = key;
			this.state = state;
		}
	}

	public enum State {
		Pressed,
		Up,
		Down
	}

	public bool useDate;
	public bool useBundleVersion;

	public int superSize = 1;

	public string prefix = "Screenshot";

	public bool useProductName = true;

	public KeyState[] keyCombination = new KeyState[] { new KeyState(KeyCode.LeftShift, State.Pressed), new KeyState(KeyCode.S, State.Pressed) };

	public int frameRate = 25;

	protected override void Awake() {
		base.Awake();
	}

	/// <summary>
	/// Being static, this reads none of the component's fields; its parameter defaults are the same
	/// as the field defaults.
	/// </summary>
	public static void PerformScreenshot(bool useProductName = true, string prefix = "Screenshot", int superSize = 1) {
		var prod = elbeRo.RuntimePlayerSettings.ProductName;
		// The path ends in a separator whichever branch is taken.
		var path = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) + Path.DirectorySeparatorChar 
			+ (string.IsNullOrEmpty(prod) || !useProductName ? string.Empty : prod + Path.DirectorySeparatorChar);
		
		// CreateDirectory also builds any missing parent folders.
		if (!Directory.Exists(path))
			Directory.CreateDirectory(path);

		// D3 zero-pads the counter to three digits, so i = 7 gives "Screenshot_007.png", and from
		// 1000 on the name simply grows wider.
		var i = 1;
		var filePath = String.Format("{0}{1}_{2}.png", path, prefix, i.ToString("D3"));
		// Names are probed upward from 001, so if a file in the middle of the sequence is deleted,
		// the lowest free number is reused first.
		while (File.Exists(filePath))
		{
			i++;
			filePath = String.Format("{0}{1}_{2}.png", path, prefix, i.ToString("D3"));
		}
		Debug.Log("Created screenshot at: " + filePath);
		// superSize is a resolution factor, so 2 captures at twice the screen width and height.
		Application.CaptureScreenshot(filePath, superSize);
	}
}
