/*
 * Plays the attached Animation each time the object is enabled, after an optional delay, and
 * cancels a start that is still waiting when the object is disabled.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Animation)), AddComponentMenu("ELBERO/UI/UIAnimation")]
public class UIAnimation : UIBase
{
	public float delay;
	private Coroutine playCoroutine;

	protected override void OnEnable()
	{
		base.OnEnable();
		playCoroutine = Coroutine.Create(Play(delay));
	}

	protected override void OnDisable()
	{
		if(playCoroutine != null)
		{
			playCoroutine.KillCoroutine();
			playCoroutine = null;
		}

		base.OnDisable();
	}

	public IEnumerator Play(float delay)
	{
		if(delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}

		// Cleared once the delay ends, so a later OnDisable does not kill a coroutine that has
		// already finished.
		playCoroutine = null;

		var _anim = GetComponent<Animation>();
		if(_anim)
		{
			_anim.Play();
		}
	}
}
