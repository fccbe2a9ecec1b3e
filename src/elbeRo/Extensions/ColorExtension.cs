/*
 * Component-wise color arithmetic. The Color32 versions convert to float Color in 0..1, compute,
 * then convert back to bytes. Add and Subtract clamp each channel to 0..1, and Subtract keeps lhs
 * alpha unless subtractAlpha is set.
 */
using UnityEngine;


namespace elbeRo.Extensions
{
	public static class ColorExtension
	{
		public static Color Multiply(this Color lhs, Color rhs)
		{
			return new Color(lhs.r * rhs.r, lhs.g * rhs.g, lhs.b * rhs.b, lhs.a * rhs.a);
		}

		public static Color32 Multiply(this Color32 lhs, Color32 rhs)
		{
			Color l = lhs;
			Color r = rhs;
			
			// E.g. 128 times 255 gives about 0.502 times 1, back to 128; 128 times 128 gives about
			// 0.252, stored as 64.
			return new Color(l.r * r.r, l.g * r.g, l.b * r.b, l.a * r.a);
		}
		
		public static Color32 Add(this Color32 lhs, Color32 rhs)
		{
			Color l = lhs;
			Color r = rhs;
			
			return new Color(Mathf.Clamp01(l.r + r.r), Mathf.Clamp01(l.g + r.g), Mathf.Clamp01(l.b + r.b), Mathf.Clamp01(l.a + r.a));
		}
		
		public static Color32 Subtract(this Color32 lhs, Color32 rhs, bool subtractAlpha = false)
		{
			Color l = lhs;
			Color r = rhs;
			
			return new Color(Mathf.Clamp01(l.r - r.r), Mathf.Clamp01(l.g - r.g), Mathf.Clamp01(l.b - r.b), subtractAlpha ? Mathf.Clamp01(l.a - r.a) : l.a);
		}
		
		public static Color32 Blend(this Color32 lhs, Color32 rhs, float blend)
		{
			// Color.Lerp clamps blend to 0..1, so 0 returns lhs and 1 returns rhs.
			return Color.Lerp(lhs, rhs, blend);
		}
	}
}
