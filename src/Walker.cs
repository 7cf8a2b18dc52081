using System.Collections;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Walks its object along the office map: WalkTo finds the shortest path between two nodes of the
/// map, moves the object's transform along it at pSpeed and sends "WalkComplete" to the object
/// when it arrives. The move is a HOTween on the transform, so JObject and GameState can pause,
/// play and kill it by that target.
/// </summary>
[System.Serializable]
public class Walker : MonoBehaviour
{
	/// <summary>
	/// The map to walk on; when unset, the map of GameState's active office is used.
	/// </summary>
	public JMap pCompMap;
	/// <summary>
	/// Units per second along the path.
	/// </summary>
	private float pSpeed = 150;
	/// <summary>
	/// True from WalkTo until the arrival is sent.
	/// </summary>
	public bool pWalking;
	private int pWalkCount;

	public virtual void WalkTo(string fromNode, string toNode)
	{
		JMap map = pCompMap;
		if (map == null)
			map = (JMap) ((GameState) GameObject.Find("GameState").GetComponent(typeof(GameState))).pOffice.GetComponent(typeof(JMap));

		Hashtable from = (Hashtable) map.GetNode(fromNode);
		Hashtable to = (Hashtable) map.GetNode(toNode);

		// A new walk replaces the one under way and goes on from where the object is; otherwise
		// the walk starts at fromNode.
		bool underWay = pWalking;
		Stop();
		pWalking = true;
		pWalkCount++;
		if (!underWay && from != null)
			transform.position = (Vector3) from["loc"];

		// An unknown node or a destination with no route puts the object at the destination when
		// that node exists, else leaves it where it is; the arrival still comes, one frame later,
		// so callers can set their state after WalkTo returns.
		Array path = null;
		if (from != null && to != null)
			path = map.FindPath(fromNode, toNode) as Array;
		if (path == null || path.length == 0) {
			if (to != null)
				transform.position = (Vector3) to["loc"];
			StartCoroutine(ArriveNextFrame(pWalkCount));
			return;
		}

		// FindPath leaves the start node out, so it is put back in front before smoothing.
		path.Unshift(from);
		Vector3[] points = map.GetSmoothPath(path, path.length);

		HOTween.To(transform, pSpeed, new TweenParms()
			.Prop("position", new PlugVector3Path(points, PathType.Linear))
			.SpeedBased()
			.Ease(EaseType.Linear)
			.OnComplete(Arrived));
	}

	/// <summary>
	/// Ends the walk under way where the object stands, without an arrival.
	/// </summary>
	public virtual void Stop()
	{
		HOTween.Kill(transform);
		pWalking = false;
	}

	private IEnumerator ArriveNextFrame(int walk)
	{
		yield return null;
		// A walk started or stopped in the meantime has replaced this one.
		if (walk == pWalkCount && pWalking)
			Arrived();
	}

	private void Arrived()
	{
		pWalking = false;
		gameObject.SendMessage("WalkComplete", SendMessageOptions.DontRequireReceiver);
	}
}
