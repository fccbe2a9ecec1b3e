/*
 * Blends the colors of one widget, or of every widget on and under this object, toward a single
 * color. The tween animates this component's Blend property toward 1, and each set of Blend lerps
 * every recorded start color toward the target color.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("ELBERO/UI/ButtonTweens/ButtonTweens Widget Color")]
public class UIButtonPressTweenWidgetColor : AbstractUIButtonPressTween 
{
	[SerializeField]
	private UIWidget target;
	
	[SerializeField]
	private Color color = Color.white;
	
	private Dictionary<UIWidget, Color> startColors;
	
	private float blend;

	public float Blend
	{
		get 
		{
			return blend;
		}
		set
		{
			blend = value;
			foreach (var keyValuePair in startColors)
			{
				keyValuePair.Key.color = Color.Lerp(keyValuePair.Value, color, value);
			}
		}
	}

	protected override void Awake()
	{
		base.Awake();
		
		// Start colors are recorded only once. For example, Blend 0.5 from a white start toward
		// black sets each widget to mid grey.
		if (startColors == null)
		{
			startColors = new Dictionary<UIWidget, Color>();
			if (target)
			{
				startColors[target] = target.color;
			}
			else
			{
				var widgets = GetComponentsInChildren<UIWidget>();
				
				foreach (UIWidget widget in widgets)
				{
					startColors[widget] = widget.color;
				}
			}
		}
	}

	protected override AbstractTweenProperty CreateTweenProperty()
	{
		return new FloatTweenProperty("Blend", 1, false);
	}

	protected override object GetTweenTarget()
	{
		return this;
	}

}
