/*
 * A menu shown for a fixed time that then hands over to a chained splash screen if that splash
 * wants to display, or otherwise to the next menu. Clicking ends it early only when skippable is
 * set. Disabling stops the timer and, by default, destroys the object.
 */
using System.Collections;
using UnityEngine;

using elbeRo.UI.Menu;

[AddComponentMenu("ELBERO/UI/UISplashScreen")]
public class UISplashScreen : Menu
{
	public bool skippable = false;
    public float duration = 3.0f;
    
    public Menu nextMenu = null;
    public UISplashScreen nextSplash = null;
    public bool destroyAfterFinish = true;

    Coroutine finishCoroutine = null;

    public virtual bool ShouldDisplaySplash { get { return true; } }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Duration is read at enable time, so a value of 3 means the splash finishes 3 seconds
        // after each enable.
        finishCoroutine = Coroutine.Create(WaitAndFinishSplashScreen(duration), true);
    }

    protected virtual void OnDisable()
	{
		if (finishCoroutine != null)
		{
			finishCoroutine.KillCoroutine();
			finishCoroutine = null;
		}

		if (destroyAfterFinish)
			gameObject.Destroy();
	}

	protected override void OnDestroy()
	{
		// A chained splash that declines to display is destroyed along with this one, unless the
		// application is shutting down.
		if (!IsApplicationShuttingDown && nextSplash && !nextSplash.ShouldDisplaySplash)
			nextSplash.gameObject.Destroy();
			
		base.OnDestroy();
	}

    void OnClick ()
    {
        if (skippable)
        {
            FinishSplashScreen();
        }
    }

    IEnumerator WaitAndFinishSplashScreen(float delay)
    {
        yield return new WaitForSeconds(delay);

        FinishSplashScreen();
    }

    void FinishSplashScreen()
    {
		if (finishCoroutine != null)
		{
			finishCoroutine.KillCoroutine();
			finishCoroutine = null;
		}

        // The chained splash takes priority over nextMenu; with neither set, the splash stays on
        // screen.
        if (nextSplash && nextSplash.ShouldDisplaySplash)
        {
			MenuManager.Instance.ActivateMenu(nextSplash.name, null, MenuDeactivationType.Deactivate);
        }
        else if (nextMenu)
        {
			MenuManager.Instance.ActivateMenu(nextMenu.name, null, MenuDeactivationType.Deactivate);
        }
        else
        {
            Debug.LogWarning("SplashScreen: no target menu defined! Splash screen won't close");
        }
    }
}
