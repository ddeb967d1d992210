/*
 * Holds the waypoint graph and finds shortest paths over it with Dijkstra's algorithm. Start
 * parents each waypoint's mesh and caches edge end positions and lengths; SmartMoveTo then uses
 * each Waypoint's weight, IsCheck and Predok as scratch, which Restart resets before and after a
 * search. Edge begin and end are array indices in CreateEdge but are compared with Waypoint.id in
 * the search, so each id must equal its index.
 */
using UnityEngine;

public class DeikstraSystem : MonoBehaviour {

	public DeikstraType Type;
	public Waypoint[] Waypoints;
	public Edge[] Edges;

	int next;
	float min;

	// Use this for initialization
	void Start () {
		for (int i = 0; i < Waypoints.Length; i++){
			CreateWaypoint (i);
		}
		for (int i = 0; i < Edges.Length; i ++){
			CreateEdge (i);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void CreateWaypoint (int number){
		Waypoints[number].mesh.parent = transform;
	}

	void CreateEdge (int number){
		Edges[number].beginV = Waypoints[Edges[number].begin].mesh.position;
		Edges[number].endV = Waypoints[Edges[number].end].mesh.position;
		Edges[number].dist = Vector3.Distance(Edges[number].beginV, Edges[number].endV);
	}

	void DebugEdges (){
		for (int i = 0; i < Edges.Length; i++){
			Debug.DrawLine(Edges[i].beginV, Edges[i].endV);
		}
	}

	void DebugWaypoints() {
		for (int i = 0; i < Waypoints.Length; i++){
			var pos = Camera.mainCamera.WorldToScreenPoint(Waypoints[i].mesh.position);
			GUI.Label(new Rect(pos.x, pos.y, 100, 100), "" + Waypoints[i].id);
		}
	}
	//==============================

	public int Nearest (Vector3 pos){
		int near = 0;
		float dist = 999999;
		for (int i = 0; i<Waypoints.Length; i++){
			if (Vector3.Distance(pos, Waypoints[i].mesh.position) < dist){
				dist = Vector3.Distance(pos, Waypoints[i].mesh.position);
				near = i;
			}
		}
		return near;
	}


	/// <summary>
	/// Returns the path from the waypoint nearest stop back to the one nearest start: if stop is 5,
	/// its Predok 2 and that one's Predok 0, the result is [5, 2, 0].
	/// </summary>
	public int[] SmartMoveTo(Vector3 start, Vector3 stop){
		Restart ();
		next = 0;

		int startID = Nearest (start);
		int stopID = Nearest (stop);

		int cur = startID;
		Waypoints[cur].weight = 0;
		

		while(next!= -1)
		{
		for (int i = 0; i < Waypoints.Length; i++){
			for (int j = 0; j < Edges.Length; j++){
					// For the current node, lowers the weight of every neighbor reachable more
					// cheaply through a connecting edge and records cur as its predecessor; each
					// pass checks every waypoint and edge pair.
					if ((Edges[j].begin == cur || Edges[j].end == cur)  
						& (Edges[j].begin == Waypoints[i].id || Edges[j].end == Waypoints[i].id)
						& i!=cur & (Waypoints[i].weight > Edges[j].dist + Waypoints[cur].weight)){
						Waypoints[i].weight = Edges[j].dist + Waypoints[cur].weight;
						Waypoints[i].Predok = cur;
					}
				}
			}
			Waypoints[cur].IsCheck = true;
			// Nodes at 30000 or more, including unreached ones at 99999, are never picked, and next =
			// -1 ends the loop.
			min = 30000;
			next = -1;
			for (int i = 0; i < Waypoints.Length; i++){
				if (Waypoints[i].weight < min & Waypoints[i].IsCheck == false){
					min = Waypoints[i].weight;
					next = i;
					cur = i;
				}
			}
		}
		// If stop was never reached its Predok stays -1 and the path is just [stopID].
		int node = stopID;
		int length = 1;
		while (Waypoints[node].Predok != -1)
		{
			length++; 
			node = Waypoints[node].Predok;
		}
		int[] Path = new int[length];
		for (int i = 0; i < length; i++){
			Path[i] = 0;
		}
		node = stopID;
		int index = 0;
		Path[index] = node;
		while (Waypoints[node].Predok != -1)
		{
			index++; 
			node = Waypoints[node].Predok;
			Path[index] = node;
		}
		Restart ();
		return Path;
	}

	void DebugDeikstra (int start, int stop){
		int cur = start;
		Waypoints[cur].weight = 0;

		while(next!= -1)
		{
			for (int i = 0; i < Waypoints.Length; i++){
				for (int j = 0; j < Edges.Length; j++){
					if ((Edges[j].begin == cur || Edges[j].end == cur)  
						& (Edges[j].begin == Waypoints[i].id || Edges[j].end == Waypoints[i].id)
						& i!=cur & (Waypoints[i].weight > Edges[j].dist + Waypoints[cur].weight)){
						Waypoints[i].weight = Edges[j].dist + Waypoints[cur].weight;
						Waypoints[i].Predok = cur;
					}
				}
			}
			Waypoints[cur].IsCheck = true;
			min = 30000;
			next = -1;
			for (int i = 0; i < Waypoints.Length; i++){
				if (Waypoints[i].weight < min & Waypoints[i].IsCheck == false){
					min = Waypoints[i].weight;
					next = i;
					cur = i;
				}
			}
		}
	}

	/// <summary>
	/// Sets every waypoint back to unvisited, weight 99999 and no predecessor.
	/// </summary>
	void Restart (){
		for (int i = 0; i < Waypoints.Length; i++){
			Waypoints[i].IsCheck = false;
			Waypoints[i].weight = 99999;
			Waypoints[i].Predok = -1;
		}
	}

}
