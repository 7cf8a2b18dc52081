/*
 * Moves its object to a random whole-number local position inside configured x and y ranges every
 * half second. Start launches the Move coroutine, which repeats forever, and z is never changed.
 */
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 618
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class RandomMove : UnityEngine.MonoBehaviour
{
	public float pMoveRate;

	public float pXMin;

	public float pXMax;

	public float pYMin;

	public float pYMax;

	public int pActiveWindow;

	private JTimer pTimer;

	public RandomMove()
	{
		this.pMoveRate = 1;
	}

	public virtual void Start()
	{
		this.StartCoroutine_Auto(this.Move());
	}

	public virtual System.Collections.IEnumerator Move()
	{
		System.Int32 x = default(System.Int32);
		System.Int32 y = default(System.Int32);
		// The loop never exits by itself; it ends only when Unity stops the coroutine, for example
		// when the object is destroyed.
		while (true)
		{
			yield return new UnityEngine.WaitForSeconds(0.5F);
			// Float Random.Range includes both ends, and the int cast truncates toward zero, so
			// 3.8 becomes 3 and -3.8 becomes -3.
			x = ((System.Int32)UnityEngine.Random.Range(this.pXMin, this.pXMax));
			y = ((System.Int32)UnityEngine.Random.Range(this.pYMin, this.pYMax));
			UnityEngine.MonoBehaviour.print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("x = ", x.ToString()), " y = "), y.ToString()));
			// The x and y values are written in two separate localPosition assignments, each
			// copying the current vector first.
			UnityEngine.Vector3 positionX = this.gameObject.transform.localPosition;
			positionX.x = ((System.Single)x);
			this.gameObject.transform.localPosition = positionX;
			UnityEngine.Vector3 positionY = this.gameObject.transform.localPosition;
			positionY.y = ((System.Single)y);
			this.gameObject.transform.localPosition = positionY;
		}
	}
}
