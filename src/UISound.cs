/*
 * Plays an audio object in response to UI event messages, limited to the one serialized trigger.
 * Custom matches no handler, so playback is left to outside calls of Play. Hover and press share
 * one isOver flag, which filters repeated reports of the same state for the OnMouseOver and
 * OnPress triggers.
 */
using UnityEngine;

public class UISound : CachedMonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		Custom
	}
	
	
	[SerializeField]
	private AudioObject audioObject;
	
	[SerializeField]
	private UISound.Trigger trigger;
	
	private bool isOver;
	
	
	private void OnHover(bool isOver)
	{
		if (trigger == UISound.Trigger.OnMouseOver)
		{
			if (this.isOver == isOver)
				return;
			
			this.isOver = isOver;
		}
		
		if (enabled)
		{
			if (
				(isOver && trigger == UISound.Trigger.OnMouseOver) ||
				(!isOver && trigger == UISound.Trigger.OnMouseOut)
			)
			{
				Play();
			}
		}
	}
	
	
	private void OnPress(bool isPressed)
	{
		if (trigger == UISound.Trigger.OnPress)
		{
			if (this.isOver == isPressed)
				return;
			
			this.isOver = isPressed;
		}
		
		if (enabled)
		{
			if (
				(isPressed && trigger == UISound.Trigger.OnPress) ||
				(!isPressed && trigger == UISound.Trigger.OnRelease)
			)
			{
				Play();
			}
		}
	}
	
	private void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick)
		{
			Play();
		}
	}
	
	private void OnSelect(bool isSelected)
	{
		if (enabled)
		{
			// Selection counts as hover only under the controller scheme, while deselection is
			// always passed on as hover ending.
			if (!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller)
				OnHover(isSelected);
		}
	}
	
	public void Play()
	{
		if (audioObject)
		{
			AudioManager.Play(audioObject);
		}
	}
}
