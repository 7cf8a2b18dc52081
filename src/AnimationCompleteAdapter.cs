/*
 * Wraps a parameterless ClipCompleteHandler in the AnimationCompleteDelegate signature
 * tk2dAnimatedSprite expects. Adapt builds the wrapper, and Invoke discards the sprite and clip
 * id.
 */
using System;
using UnityScript;
using UnityScript.Lang;

[Serializable]
internal sealed class AnimationCompleteAdapter
{
	protected ClipCompleteHandler callback;

	public AnimationCompleteAdapter(ClipCompleteHandler handler)
	{
		callback = handler;
	}

	public void Invoke(tk2dAnimatedSprite sprite, int clipId)
	{
		callback.Invoke();
	}

	public static tk2dAnimatedSprite.AnimationCompleteDelegate Adapt(ClipCompleteHandler handler)
	{
		return new tk2dAnimatedSprite.AnimationCompleteDelegate(new AnimationCompleteAdapter(handler).Invoke);
	}
}
