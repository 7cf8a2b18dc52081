// Stand-in for the 2D Toolkit sprite plug-in: only the members the scripts call.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
}

public class tk2dSpriteAnimationClip
{
	public string name;
}

/// <summary>
/// Clips have no frames here: a clip lasts clipLength simulated seconds, then it stops and
/// animationCompleteDelegate is called, unless its name contains one of loopingClips.
/// </summary>
public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	static readonly List<string> sClipNames = new List<string>();

	public AnimationCompleteDelegate animationCompleteDelegate;
	public string[] loopingClips = { "idle", "walk", "mouseover", "loop" };
	public float clipLength = 1f;
	public int clipId = -1;
	private tk2dSpriteAnimationClip mClip;
	private bool mPlaying, mPaused;
	private float mClipTime;

	public tk2dSpriteAnimationClip CurrentClip { get { return mClip; } }

	public void Play(string name)
	{
		if (!sClipNames.Contains(name)) sClipNames.Add(name);
		clipId = sClipNames.IndexOf(name);
		mClip = new tk2dSpriteAnimationClip { name = name };
		mClipTime = 0f;
		mPlaying = true;
		mPaused = false;
	}

	public void Pause() { mPaused = true; }
	public void Resume() { mPaused = false; }
	public void Stop() { mPlaying = false; }

	bool Looping
	{
		get
		{
			if (mClip == null) return false;
			string n = mClip.name.ToLowerInvariant();
			foreach (string l in loopingClips) if (n.Contains(l.ToLowerInvariant())) return true;
			return false;
		}
	}

	public virtual void Update()
	{
		if (!mPlaying || mPaused || Looping) return;
		mClipTime += Time.deltaTime;
		if (mClipTime < clipLength - 0.0001f) return;
		mPlaying = false;
		if (animationCompleteDelegate != null) animationCompleteDelegate(this, clipId);
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	public void Commit() { }
}
