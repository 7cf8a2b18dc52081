/*
 * Groups four public values of different types, which Unity can serialize.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Status {
	public int intStatus;
	public string strStatus;
	public  float floatStatus;
	public bool boolStatus;

	public Status () {
	}
}
