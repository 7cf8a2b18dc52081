// Stand-in for the layer-mask helper script: builds a mask from layer numbers.
using UnityEngine;

public static class LayerMaskHelper
{
	/// <summary>The mask with exactly the given layers' bits set (unknown layers, -1, are skipped).</summary>
	public static LayerMask OnlyIncluding(params int[] layers)
	{
		int mask = 0;
		foreach (int layer in layers)
			if (layer >= 0 && layer < 32) mask |= 1 << layer;
		LayerMask result = new LayerMask();
		result.value = mask;
		return result;
	}
}
