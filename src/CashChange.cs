/*
 * Unity component whose Start and Update hooks are empty, so it holds no state and does nothing.
 */
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 618
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class CashChange : UnityEngine.MonoBehaviour
{
	public CashChange()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
