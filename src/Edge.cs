/*
 * Serializable edge between waypoint indices begin and end; DeikstraSystem fills beginV, endV and
 * dist at start.
 */
using UnityEngine;

[System.Serializable]
public class Edge {
    public string name;
    public int begin;
    public int end;
    public Vector3 beginV;
    public Vector3 endV;
    public float dist;

    public Edge(int Begin, int End)
    {
        name = "Edge(" + Begin + ";" + End + ")";
        begin = Begin;
        end = End;
    }
}
