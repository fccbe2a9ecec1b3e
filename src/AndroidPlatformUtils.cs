using UnityEngine;
using System;
using System.Linq;
using System.Reflection;


/// <summary>
/// this class handles a bunch of platform utilities like toast popups, rate my app, etc
/// </summary>
public static class AndroidPlatformUtils
{

	/// <summary>
	/// Looks up the plugin type by name, so this class compiles without a reference to it. The
	/// unnamespaced name is tried first, then the Prime31 one. The result is null when neither is
	/// loaded, and then every wrapper below does nothing.
	/// </summary>
	private static Type GetEtceteraType()
	{
		var type = Type.GetType( "EtceteraAndroid,Assembly-CSharp-firstpass" );
		return type ?? Type.GetType( "Prime31.EtceteraAndroid,Assembly-CSharp-firstpass" );
	}


#region Review prompt

	/// <summary>
	/// sets the button titles for the review prompt. Must be called before AskForReview or EtceteraAndroid.askForReview.
	/// </summary>
	/// <param name="remindMeLaterTitle">Remind me later title.</param>
	/// <param name="dontAskAgainTitle">Dont ask again title.</param>
	/// <param name="rateItTitle">Rate it title.</param>
	public static void AskForReviewSetButtonTitles( string remindMeLaterTitle, string dontAskAgainTitle, string rateItTitle )
	{
		var etceteraType = GetEtceteraType();
		if( etceteraType != null )
		{
			// This lookup is by name only, so it throws AmbiguousMatchException if the plugin has
			// more than one public static overload with this name. The typed lookups further down
			// avoid that.
			var method = etceteraType.GetMethod( "askForReviewSetButtonTitles", BindingFlags.Static | BindingFlags.Public );
			// The argument array must match the plugin method's parameter count, order and types
			// exactly. Invoke fills in no default values.
			method.Invoke( null, new object[] { remindMeLaterTitle, dontAskAgainTitle, rateItTitle } );
		}
	}


	/// <summary>
	/// app rating review. Pass in -1 for launchesUntilPrompt if you want to only use the timer to prompt.
	/// and 0 for hoursUntilFirstPrompt or hoursBetweenPrompts if you want to only launch based on requests
	/// </summary>
	/// <param name="launchesUntilPrompt">Launches until prompt.</param>
	/// <param name="hoursUntilFirstPrompt">Hours until first prompt.</param>
	/// <param name="hoursBetweenPrompts">Hours between prompts.</param>
	/// <param name="title">Title.</param>
	/// <param name="message">Message.</param>
	public static void AskForReview( int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message )
	{
		var etceteraType = GetEtceteraType();
		// The plugin method takes a trailing bool that this wrapper does not expose. It is always
		// passed as false.
		var androidMarketRate = false;
		if( etceteraType != null )
		{
			var method = etceteraType.GetMethod( "askForReview", BindingFlags.Static | BindingFlags.Public );
			method.Invoke( null, new object[] { launchesUntilPrompt, hoursUntilFirstPrompt, hoursBetweenPrompts, title, message, androidMarketRate } );
		}
	}


	/// <summary>
	/// ask for review now. Does not take into account rules set in any call to the Etc.askForReview
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="message">Message.</param>
	public static void AskForReviewNow( string title, string message )
	{
		var etceteraType = GetEtceteraType();
		// As in AskForReview, the trailing bool is always false here.
		var androidMarketRate = false;
		if( etceteraType != null )
		{
			var method = etceteraType.GetMethod( "askForReviewNow", BindingFlags.Static | BindingFlags.Public );
			method.Invoke( null, new object[] { title, message, androidMarketRate } );
		}
	}
	

	/// <summary>
	/// Resets the ask for review.
	/// </summary>
	public static void ResetAskForReview()
	{
		var etceteraType = GetEtceteraType();
		if( etceteraType != null )
		{
			var method = etceteraType.GetMethod( "resetAskForReview", BindingFlags.Static | BindingFlags.Public );
			// The empty array is for a parameterless method. Passing null, as HideProgressDialog
			// does, works too.
			method.Invoke( null, new object[] { } );
		}
	}

#endregion


#region Misc

	/// <summary>
	/// shows a toast with the given text. Note that the shortDuration bool is more of a hint and different devices will use
	/// the hint value differently. Passing false will use the default LENGTH_LONG duration for the toast.
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="useShortDuration">If set to <c>true</c> use short duration.</param>
	public static void ShowToast( string text, bool useShortDuration )
	{
		var pt = GetEtceteraType();
		if( pt != null )
		{
			var method = pt.GetMethod( "showToast", BindingFlags.Static | BindingFlags.Public );
			method.Invoke( null, new object[] { text, useShortDuration } );
		}
	}


	/// <summary>
	/// displays an alert dialog
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="message">Message.</param>
	/// <param name="positiveButton">Positive button.</param>
	public static void ShowAlert( string title, string message, string positiveButton )
	{
		var pt = GetEtceteraType();
		if( pt != null )
		{
			// The plugin has several showAlert overloads, so the parameter types must be given to
			// pick the three-string version.
			var method = pt.GetMethod( "showAlert", BindingFlags.Static | BindingFlags.Public, Type.DefaultBinder, new Type[] { typeof( string ), typeof( string ), typeof( string ) }, null );
			method.Invoke( null, new object[] { title, message, positiveButton } );
		}
	}


	/// <summary>
	/// displays an alert dialog with an optional cancel button
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="message">Message.</param>
	/// <param name="positiveButton">Positive button.</param>
	/// <param name="negativeButton">Negative button.</param>
	public static void ShowAlert( string title, string message, string positiveButton, string negativeButton )
	{
		var pt = GetEtceteraType();
		if( pt != null )
		{
			// Selects the four-string overload. Without the type list, the name alone would be
			// ambiguous.
			var method = pt.GetMethod( "showAlert", BindingFlags.Static | BindingFlags.Public, Type.DefaultBinder, new Type[] { typeof( string ), typeof( string ), typeof( string ), typeof( string ) }, null );
			method.Invoke( null, new object[] { title, message, positiveButton, negativeButton } );
		}
	}


	/// <summary>
	/// displays an alert dialog with a text input and two buttons: one positive and one negative
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="message">Message.</param>
	/// <param name="promptHint">Prompt hint.</param>
	/// <param name="promptText">Prompt text.</param>
	/// <param name="positiveButton">Positive button.</param>
	/// <param name="negativeButton">Negative button.</param>
	public static void ShowAlertPrompt( string title, string message, string promptHint, string promptText, string positiveButton, string negativeButton )
	{
		var pt = GetEtceteraType();
		if( pt != null )
		{
			var method = pt.GetMethod( "showAlertPrompt", BindingFlags.Static | BindingFlags.Public, Type.DefaultBinder, new Type[] { typeof( string ), typeof( string ), typeof( string ), typeof( string ), typeof( string ), typeof( string ) }, null );
			method.Invoke( null, new object[] { title, message, promptHint, promptText, positiveButton, negativeButton } );
		}
	}


	/// <summary>
	/// displays an alert dialog with two text inputs and two buttons: one positive and one negative
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="message">Message.</param>
	/// <param name="promptHintOne">Prompt hint one.</param>
	/// <param name="promptTextOne">Prompt text one.</param>
	/// <param name="promptHintTwo">Prompt hint two.</param>
	/// <param name="promptTextTwo">Prompt text two.</param>
	/// <param name="positiveButton">Positive button.</param>
	/// <param name="negativeButton">Negative button.</param>
	public static void ShowAlertPromptWithTwoFields( string title, string message, string promptHintOne, string promptTextOne, string promptHintTwo, string promptTextTwo, string positiveButton, string negativeButton )
	{
		var pt = GetEtceteraType();
		if( pt != null )
		{
			var method = pt.GetMethod( "showAlertPromptWithTwoFields", BindingFlags.Static | BindingFlags.Public, Type.DefaultBinder, new Type[] { typeof( string ), typeof( string ), typeof( string ), typeof( string ), typeof( string ), typeof( string ), typeof( string ), typeof( string ) }, null );
			method.Invoke( null, new object[] { title, message, promptHintOne, promptTextOne, promptHintTwo, promptTextTwo, positiveButton, negativeButton } );
		}
	}


	/// <summary>
	/// shows a progress dialog with a spinner
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="message">Message.</param>
	public static void ShowProgressDialog( string title, string message )
	{
		var pt = GetEtceteraType();
		if( pt != null )
		{
			var method = pt.GetMethod( "showProgressDialog", BindingFlags.Static | BindingFlags.Public, Type.DefaultBinder, new Type[] { typeof( string ), typeof( string ) }, null );
			method.Invoke( null, new object[] { title, message } );
		}
	}


	/// <summary>
	/// hides any currently showing progress dialog
	/// </summary>
	public static void HideProgressDialog()
	{
		var pt = GetEtceteraType();
		if( pt != null )
		{
			var method = pt.GetMethod( "hideProgressDialog", BindingFlags.Static | BindingFlags.Public );
			// A null argument array is accepted because hideProgressDialog takes no parameters.
			method.Invoke( null, null );
		}
	}


	/// <summary>
	/// displays an email composer
	/// </summary>
	/// <param name="toAddress">To address.</param>
	/// <param name="subject">Subject.</param>
	/// <param name="text">Text.</param>
	/// <param name="isHTML">If set to <c>true</c> is html.</param>
	public static void ShowEmailComposer( string toAddress, string subject, string text, bool isHTML )
	{
		var pt = GetEtceteraType();
		if( pt != null )
		{
			var method = pt.GetMethod( "showEmailComposer", BindingFlags.Static | BindingFlags.Public, Type.DefaultBinder, new Type[] { typeof( string ), typeof( string ), typeof( string ), typeof( bool ) }, null );
			method.Invoke( null, new object[] { toAddress, subject, text, isHTML } );
		}
	}


	/// <summary>
	/// displays an email composer with an attachment
	/// </summary>
	/// <param name="toAddress">To address.</param>
	/// <param name="subject">Subject.</param>
	/// <param name="text">Text.</param>
	/// <param name="isHTML">If set to <c>true</c> is html.</param>
	/// <param name="attachmentFilePath">Attachment file path.</param>
	public static void ShowEmailComposer( string toAddress, string subject, string text, bool isHTML, string attachmentFilePath )
	{
		var pt = GetEtceteraType();
		if( pt != null )
		{
			// The trailing string selects the attachment overload. The plugin method must take
			// (string, string, string, bool, string) in that order.
			var method = pt.GetMethod( "showEmailComposer", BindingFlags.Static | BindingFlags.Public, Type.DefaultBinder, new Type[] { typeof( string ), typeof( string ), typeof( string ), typeof( bool ), typeof( string ) }, null );
			method.Invoke( null, new object[] { toAddress, subject, text, isHTML, attachmentFilePath } );
		}
	}

#endregion


#region AlarmManager

	/// <summary>
	/// schedules a notification to fire in secondsFromNow seconds
	/// </summary>
	/// <param name="secondsFromNow">Seconds from now.</param>
	/// <param name="title">Title.</param>
	/// <param name="body">Body.</param>
	/// <param name="soundName">Sound name.</param>
	public static int ScheduleNotification( long secondsFromNow, string title, string body, string soundName )
	{
		var pt = GetEtceteraType();
		if( pt != null )
		{
			// Matches the plugin overload (long, string, string, string, string, int). The
			// comments inside the list give the plugin's parameter meanings.
			var method = pt.GetMethod( "scheduleNotification", BindingFlags.Static | BindingFlags.Public, Type.DefaultBinder,
			                          new Type[] {
				typeof( long ),	// secondsFromNow
				typeof( string ),	// title
				typeof( string ),	// body
				typeof( string ),	// tickerText
				typeof( string ),	// extraData
				typeof( int ),		// smallIcon
			}, null );
			// tickerText and extraData are sent as empty strings and smallIcon as -1. The literal
			// -1 boxes to int and secondsFromNow boxes to long, matching the type list. The cast
			// assumes the plugin returns an int.
			return (int)method.Invoke( null, new object[] { secondsFromNow, title, body, string.Empty, string.Empty, -1 } );
		}
		// Callers get -1 when the plugin type is not loaded and nothing was scheduled.
		return -1;
	}


	/// <summary>
	/// schedules a notification to fire in secondsFromNow seconds
	/// </summary>
	/// <param name="secondsFromNow">Seconds from now.</param>
	/// <param name="title">Title.</param>
	/// <param name="subtitle">Subtitle.</param>
	/// <param name="soundName">Sound name.</param>
	/// <param name="tickerText">Ticker text.</param>
	/// <param name="extraData">Extra data.</param>
	/// <param name="smallIcon">Small icon.</param>
	/// <param name="largeIcon">Large icon.</param>
	public static int ScheduleNotification( long secondsFromNow, string title, string subtitle, string soundName, string tickerText, string extraData, string smallIcon, string largeIcon )
	{
		var pt = GetEtceteraType();
		if( pt != null )
		{
			// Matches the overload (long, string × 6, int). The argument order below must follow
			// this list, not the order of this method's parameters.
			var method = pt.GetMethod( "scheduleNotification", BindingFlags.Static | BindingFlags.Public, Type.DefaultBinder,
			                          new Type[] {
				typeof( long ),	// secondsFromNow
				typeof( string ),	// title
				typeof( string ),	// subtitle
				typeof( string ),	// tickerText
				typeof( string ),	// extraData
				typeof( string ),	// smallIcon
				typeof( string ),	// largeIcon
				typeof(int) }, null );

			// The last int slot is always -1 here.
			return (int)method.Invoke( null, new object[] { secondsFromNow, title, subtitle, tickerText, extraData, smallIcon, largeIcon, -1 } );
		}
		// Returns -1 when the plugin type is absent, as in the other overload.
		return -1;
	}


	/// <summary>
	/// cancels all alarms and pending notifications
	/// </summary>
	public static void CancelAllNotifications()
	{
		var pt = GetEtceteraType();
		if( pt != null )
		{
			var method = pt.GetMethod( "cancelAllNotifications", BindingFlags.Static | BindingFlags.Public );
			method.Invoke( null, null );
		}
	}


	/// <summary>
	/// cancels any scheduled alarm with the given request code
	/// </summary>
	/// <param name="notificationId">Notification identifier.</param>
	public static void CancelNotification( int notificationId )
	{
		var pt = GetEtceteraType();
		if( pt != null )
		{
			// The typed lookup requires the plugin method to take exactly one int. Pass the id
			// returned by ScheduleNotification.
			var method = pt.GetMethod( "cancelNotification", BindingFlags.Static | BindingFlags.Public, Type.DefaultBinder, new Type[] { typeof( int ) }, null );
			method.Invoke( null, new object[] { notificationId } );
		}
	}
	

#endregion


	/// <summary>
	/// gets the package name running on Android
	/// </summary>
	public static string GetPackageName()
	{
		// This only works on Android, where the Unity player class exposes its current activity.
		using( var jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) )
		{
			var jo = jc.GetStatic<AndroidJavaObject>( "currentActivity" );
			return jo.Call<string>( "getPackageName" );
		}
	}


	/// <summary>
	/// gets the version code from the Android Manifest
	/// </summary>
	public static int GetPackageVersionCode()
	{
		using( var jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) )
		{
			var jo = jc.GetStatic<AndroidJavaObject>( "currentActivity" );
			var packageName = jo.Call<string>( "getPackageName" );
			// Flags of 0 ask for the basic PackageInfo only, which is enough to read versionCode.
			var packageInfo = jo.Call<AndroidJavaObject>( "getPackageManager" ).Call<AndroidJavaObject>( "getPackageInfo", packageName, 0 );
			return packageInfo.Get<int>( "versionCode" );
		}
	}

}
