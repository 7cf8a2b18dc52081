// Stand-in for the 2D Toolkit sprite plug-in: only the members the scripts call.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
}

public class tk2dSpriteAnimationClip
{
	public string name;
}

/// <summary>Clips have no frames here: playing one only makes it the current clip.</summary>
public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	private tk2dSpriteAnimationClip mClip;

	public tk2dSpriteAnimationClip CurrentClip { get { return mClip; } }

	public void Play(string name) { mClip = new tk2dSpriteAnimationClip { name = name }; }
	public void Pause() { }
	public void Resume() { }
	public void Stop() { }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	public void Commit() { }
}
