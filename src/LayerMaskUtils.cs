/// <summary>
/// Layer masks built from layer numbers.
/// </summary>
public static class LayerMaskUtils
{
	/// <summary>
	/// The mask of exactly the given layers.
	/// </summary>
	public static int OnlyIncluding(params int[] layers)
	{
		int mask = 0;

		for (int i = 0; i < layers.Length; i++)
		{
			mask |= 1 << layers[i];
		}

		return mask;
	}
}
