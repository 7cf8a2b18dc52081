/*
 * Keeps a list of free desk ids, with the lowest at the front. SetAvailableDesks fills the list
 * and NextAvailableDesk reports the first id without removing it. Callers claim a desk with
 * RemoveAvailableDesk and free it again with AddAvailableDesk.
 */
using UnityEngine;

[System.Serializable]
public class Office : MonoBehaviour {
	
	public int pNumDesks;
	public UnityScript.Lang.Array pAvailableDesks = new UnityScript.Lang.Array();
	public string[] pDeskDirection;
	
	public virtual void Start () {
	}
	
	public virtual void SetAvailableDesks () {
		// Ids start at 1, so desk 0 is never offered; pNumDesks 5 gives desks 1 to 4. Each call
		// starts the list anew.
		pAvailableDesks.Clear();
		for(int i = 1; i < pNumDesks; i++){
			pAvailableDesks.Add(i);
		}
	}
	
	/// <summary>
	/// Only looks at the front: it returns -1 when no desk is free, and the same id keeps coming
	/// back until it is removed.
	/// </summary>
	public virtual object NextAvailableDesk () {
		if(pAvailableDesks.length == 0){
			return -1;
		}else{
			return pAvailableDesks[0];
		}
	}
	
	/// <summary>
	/// Removes only the first match found by Object.Equals, so a boxed int 2 matches a stored 2; an
	/// unknown id changes nothing.
	/// </summary>
	public virtual void RemoveAvailableDesk (System.Object id) {
		print("num desks" + pAvailableDesks.length);
		for(int i = 0; i < pAvailableDesks.length; i++){
			print("available desk check" + pAvailableDesks[i]);
			if(System.Object.Equals(pAvailableDesks[i], id)){
				pAvailableDesks.RemoveAt(i);
				break;
			}
		}
	}
	
	/// <summary>
	/// Sorting after each add keeps the lowest id at index 0: freeing 2 into [3, 4] gives [2, 3,
	/// 4].
	/// </summary>
	public virtual void AddAvailableDesk (System.Object id){
		pAvailableDesks.Add(id);
		pAvailableDesks.Sort();
	}
}
