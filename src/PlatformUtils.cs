using UnityEngine;

/// <summary>
/// Native alerts and progress dialogs. On Android they are handed on to AndroidPlatformUtils; on every other
/// platform they are written to the log.
/// </summary>
public static class PlatformUtils
{
	/// <summary>
	/// Shows an alert with a single button that closes it.
	/// </summary>
	public static void ShowAlert(string title, string message, string positiveButton)
	{
		if (Application.platform == RuntimePlatform.Android)
			AndroidPlatformUtils.ShowAlert(title, message, positiveButton);
		else
			Debug.Log(string.Format("Alert: {0}\n{1}\n[{2}]", title, message, positiveButton));
	}

	/// <summary>
	/// Shows a dialog that stays until HideProgressDialog is called.
	/// </summary>
	public static void ShowProgressDialog(string title, string message)
	{
		if (Application.platform == RuntimePlatform.Android)
			AndroidPlatformUtils.ShowProgressDialog(title, message);
		else
			Debug.Log(string.Format("Progress dialog: {0}\n{1}", title, message));
	}

	public static void HideProgressDialog()
	{
		if (Application.platform == RuntimePlatform.Android)
			AndroidPlatformUtils.HideProgressDialog();
		else
			Debug.Log("Progress dialog hidden");
	}
}
