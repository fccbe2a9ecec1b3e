/*
 * Base for button tweens that start their tween forward when OnClick runs.
 */
using UnityEngine;

[AddComponentMenu("")]
public abstract class AbstractUIButtonClickTween : AbstractUIButtonTweener 
{
	protected virtual void OnClick() 
	{ 
		StartTween();
	}
}
