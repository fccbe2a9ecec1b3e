/*
 * Checks the float, int and LayerMask extension methods on fixed inputs.
 */
using System;
using UnityEngine;
using Xunit;

public class ExtensionTests
{
	[Fact]
	public void FloatExtensionsFormatAndClamp()
	{
		Assert.Equal(TimeSpan.FromSeconds(90), 90f.ToTimeSpan());
		// float.MaxValue seconds is beyond TimeSpan's range, and the result clamps to
		// TimeSpan.MaxValue.
		Assert.Equal(TimeSpan.MaxValue, float.MaxValue.ToTimeSpan());
		Assert.Equal("3.14", 3.14159f.ToStringCulture(2, "en-US"));
		Assert.Equal("3,1", 3.14159f.ToStringCulture(1, "de-DE"));
		Assert.True(0f.HaveSameSign(5f));
		Assert.False((-1f).HaveSameSign(5f));
	}

	[Fact]
	public void IntExtensionsFormatAndCompute()
	{
		Assert.Equal("1,234,567", 1234567.IntToStringCulture("en-US"));
		Assert.Equal("1.234", 1234.IntToStringCulture("de-DE"));
		// The neutral culture "de" still groups with commas here, unlike de-DE.
		Assert.Equal("1,234", 1234.IntToStringCulture("de"));
		Assert.Equal(55, 10.Fibonacci());
		// Mod gives 4 for -1 and 5, whereas C#'s % gives -1.
		Assert.Equal(4, (-1).Mod(5));
	}

	[Fact]
	public void LayerMaskContainsItsLayers()
	{
		LayerMask mask = LayerMask.GetMask("Default", "UI");
		// The mask holds layer 5, Unity's built-in UI layer, but not layer 4.
		Assert.True(mask.ContainsLayer(5));
		Assert.False(mask.ContainsLayer(4));
	}
}
