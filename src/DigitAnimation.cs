/*
 * Unity component whose Start and Update hooks are both empty, so it keeps no state and has no
 * effect.
 */
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 618
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class DigitAnimation : UnityEngine.MonoBehaviour
{
	public DigitAnimation()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
