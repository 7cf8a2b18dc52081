using UnityEngine;
using System;
using System.Collections;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class JMap : MonoBehaviour {
	
	public bool pPathVisible = true;
	public bool pNodesVisible = true;
	
	public int pNodeCount;
	public System.Collections.Generic.List<Vector3> pNodes =
		new System.Collections.Generic.List<Vector3>();
	public System.Collections.Generic.List<String> pNodeNames =
		new System.Collections.Generic.List<String>();
	public System.Collections.Generic.List<bool> pShowNode =
		new System.Collections.Generic.List<bool>();

	public int pConnectionCount;
	public System.Collections.Generic.List<String> pNeighbors1 =
		new System.Collections.Generic.List<String>();
	public System.Collections.Generic.List<String> pNeighbors2 =
		new System.Collections.Generic.List<String>();
	
    /// <summary>
    /// Keyed by node name; each value is a table with "name", "loc" (Vector3) and "neighbors"
    /// (names). A repeated name overwrites the earlier entry.
    /// </summary>
    [SerializeField] public Hashtable pMap = new Hashtable();
    /// <summary>
    /// Sentinel distance for a node not yet reached. ShortestDist treats any node at this distance
    /// as not selectable.
    /// </summary>
    private int INFINITY = 99999999;
    /// <summary>
    /// Sentinel "previous" that marks the start of a path; path rebuilding stops when it reaches
    /// it.
    /// </summary>
    private int UNKNOWN = -99999999;

    public void Start () {
        UpdateMap();	
    }
	
	/// <summary>
	/// Draws one line per connection in the editor; a connection that names a missing node is
	/// skipped.
	/// </summary>
	public void OnDrawGizmosSelected() {
		if (!pPathVisible) return;
		int i = 0;
		int index1 = 0;
		int index2 = 0;
		for (i = 0; i < pConnectionCount; i++) {
			index1 = GetEditorNode(pNeighbors1[i]);
			index2 = GetEditorNode(pNeighbors2[i]);
			if (index1 != -1 && index2 != -1) {
				Gizmos.DrawLine(pNodes[index1], pNodes[index2]);	
			}
		}

	}
	
	
	/// <summary>
	/// Linear scan over the editor lists; returns the first index whose name matches, or -1 if none
	/// does.
	/// </summary>
	public int GetEditorNode(String name) {
		int i = 0;
		for (i = 0; i < pNodeCount; i++)
			if (pNodeNames[i] == name) return i;
		return -1;
	}
	

	
	/// <summary>
	/// Rebuilds pMap from the parallel editor lists. Each connection is undirected, so a pair A-B
	/// gives A the neighbor B and B the neighbor A.
	/// </summary>
	public void UpdateMap () {
		String sName = null;
		Vector3 vLoc;
		Array aNeighbors = new Array();
		int j = 0;
		for (int i = 0; i < pNodeCount; i ++)
		{
			sName = pNodeNames[i];
			vLoc = pNodes[i];
			j = 0;
			for (; j < pConnectionCount; j++) {
				if (pNeighbors1[j] == sName) aNeighbors.Add(pNeighbors2[j]);
				if (pNeighbors2[j] == sName) aNeighbors.Add(pNeighbors1[j]);				
			}
			
			// AddNode copies the list, so clearing aNeighbors afterwards does not empty the stored
			// neighbors.
			AddNode(sName,vLoc,aNeighbors);
			aNeighbors.Clear();
		}
	}
	
	//Add a node
    public void AddNode(String nodeName, Vector3 nodeLoc, Array neighbors)
    {
		// Copied so the caller can reuse or clear its own list.
		Array newNeighbors = new Array();
		foreach (object neighbor in neighbors)
			newNeighbors.Add(neighbor);
		
		pMap[nodeName] = new Hashtable { {"name", nodeName}, {"loc", nodeLoc}, {"neighbors", newNeighbors} };
	}
	
	
	
	 //Gets a node information   
    public object GetNode(String nodeName)
    {
        return pMap[nodeName];
    }
	
	//Actual algorithm
	public object FindPath(String startNode, String endNode) {
		Array thePath = null;
		//Name refers to the name of the lookup string table
       // - Loc refers to other loc table, a Vector3
       // - Neighbors refers to the neighbors of that node
       Hashtable start = pMap[startNode] as Hashtable;
       // This writes into the stored pMap entry, not into a copy.
       start["distance"] = 0;

       Hashtable end = pMap[endNode] as Hashtable;
		// holds all initial nodes and sets them all to be unchosen
		Hashtable dOpenNodes = RenlaTia.DeepCopyHash(pMap);
		
		Hashtable value;
		// Every open node starts at INFINITY except the start node at 0, and none has a
		// predecessor yet.
		foreach (DictionaryEntry pair in dOpenNodes) {
			value = pair.Value as Hashtable;
				// The copy's "loc" is read back by field or property and rebuilt as a Vector3, so
				// later casts to Vector3 hold.
				value["loc"] = new Vector3(GetAxis(value["loc"], "x"),
								GetAxis(value["loc"], "y"), GetAxis(value["loc"], "z"));
				if (Equals(value["name"], start["name"])) {
					value["distance"] = 0;
				}
				else {
					value["distance"] = INFINITY;
				}
					value["previous"] = UNKNOWN;
				
		}
		
		// Second copy that keeps each node's "previous" after the node leaves dOpenNodes, so the
		// path can still be walked once the end is chosen.
		Hashtable dClosedNodes = RenlaTia.DeepCopyHash(dOpenNodes);
		Hashtable cvalue;
		
		foreach (DictionaryEntry cpair in dClosedNodes) {
			cvalue = cpair.Value as Hashtable;
			cvalue["loc"] = new Vector3(GetAxis(cvalue["loc"], "x"), 
					GetAxis(cvalue["loc"], "y"), GetAxis(cvalue["loc"], "z"));
		}
		
		while (dOpenNodes.Count > 0) { //if there are still nodes left that we
			//havent checked yet
			Hashtable u = ShortestDist(dOpenNodes); //find the nearest one...
			//...and set it as our node (u)
			
			if (ToFloat(u["distance"]) == INFINITY) {
				//return empty path, because we aren't all on the same continent
				return new object[0];
			}
			
			// Only x and y are compared, so two nodes that differ only in z count as the end.
			if (((Vector3)u["loc"]).x == ((Vector3)end["loc"]).x && ((Vector3)u["loc"]).y == ((Vector3)end["loc"]).y) {
				thePath = new Array();
				Hashtable step = dClosedNodes[end["name"]] as Hashtable;
				// Walks predecessors back from the end. The start has no predecessor, so it is not
				// added to the path.
				while (!Equals(step["previous"], UNKNOWN)) {
					thePath.Unshift(this.pMap[step["name"]]);
					step = dClosedNodes[step["previous"]] as Hashtable;
				}
				return thePath;
			}
			
			dOpenNodes.Remove(u["name"]);
			Hashtable neighborNode;
			Hashtable closedNeighborNode;
			float curdist;
			
			foreach (String neighbor in (IEnumerable)u["neighbors"]) {
	            neighborNode = null;
	            closedNeighborNode = dClosedNodes[neighbor] as Hashtable;
				
	            if (dOpenNodes.Contains(neighbor)) {
					neighborNode = dOpenNodes[neighbor] as Hashtable;
	               //d = shortest distance between u and its neighbor, plus the distance
	                //between u and the start (both/either of which might be 0)
					curdist = ToFloat(u["distance"]) + Vector3.Distance((Vector3)u["loc"], (Vector3)neighborNode["loc"]);
	               //if this is a shorter distance, update the table with the correct path
	                if (curdist < ToFloat(neighborNode["distance"])) {
	                	neighborNode["distance"] = curdist;
	                    neighborNode["previous"] = u["name"];
						// Mirrored into the closed copy, because the open entry is removed once
						// the node is chosen.
						closedNeighborNode["previous"] = u["name"];
	                }
	            }
	        }
			
			
		}
		
		return thePath;
	
	}
	
	//takes in a path from my pathfinding algorithm and returns a path usable by iTween
	public Vector3[] PathToITweenPath(Array thePath)
    {
    	// One point per path node, taken from each node's "loc", in the same order.
    	Vector3[] iTweenPath = new Vector3[thePath.length];
        for (int i = 0; i < thePath.length; i++)
        {
            iTweenPath[i] = (Vector3)((Hashtable)thePath[i])["loc"];
        }
        return iTweenPath;
    }
	
	//Smooths a path coming in from iTween
	public Vector3[] GetSmoothPath(Array thePath, int numNodes) {
		int smoothness = 100;
		int minDistance = 2;
		Array newPath = new Array();
		
		Vector3[] vec3s = PathToITweenPath(thePath);
		newPath[0] = vec3s[0];
		int nI = 0;
		for (float i = 0; i < smoothness; i += 1) {
			if (Vector3.Distance((Vector3)newPath[nI], iTween.PointOnPath(vec3s, i / smoothness)) <= minDistance) continue;
			newPath.Add(iTween.PointOnPath(vec3s, i /smoothness));
			nI++;
		}
		newPath.Add(vec3s[vec3s.Length - 1]);
		Vector3[] iTweenPath = new Vector3[newPath.length];
		for (int j = 0; j < newPath.length; j++)
        {
        	print(newPath[j]);
            iTweenPath[j] = (Vector3)newPath[j];
        }
		return iTweenPath;
        
		
	}	
	
	/// <summary>
	/// Returns the open node with the least finite distance. If every node is at INFINITY it
	/// returns a stand-alone table with distance INFINITY, which FindPath takes to mean no route.
	/// </summary>
	private Hashtable ShortestDist(Hashtable dOpenNodes)
    {
		Hashtable shortest = new Hashtable { {"distance", INFINITY} };
        Hashtable node;
		foreach (DictionaryEntry pair in dOpenNodes)
        {
            node = pair.Value as Hashtable;
            //If the node will be the shortest one, record it in memory so we can
            //find the "shortest shortest" one
            if (ToFloat(node["distance"]) != INFINITY)
            {
					if (ToFloat(shortest["distance"]) == INFINITY)
					{
						shortest = node;
					}
					else
						if (ToFloat(node["distance"]) < ToFloat(shortest["distance"]))
					{
						shortest = node;
					}
							
                
            }
        }
        return shortest;

	}
	
	/// <summary>
	/// Distances are stored as boxed int or float, so they go through Convert before any
	/// comparison.
	/// </summary>
	private static float ToFloat(object value)
	{
		return Convert.ToSingle(value);
	}
	
	/// <summary>
	/// Reads an axis by reflection, trying a field first and then a property, so it works with
	/// whatever type the deep copy leaves in "loc".
	/// </summary>
	private static float GetAxis(object loc, String axis)
	{
		System.Reflection.FieldInfo field = loc.GetType().GetField(axis);
		if (field != null) return Convert.ToSingle(field.GetValue(loc));
		return Convert.ToSingle(loc.GetType().GetProperty(axis).GetValue(loc, null));
	}
}
