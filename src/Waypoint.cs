/*
 * Serializable graph node; weight, IsCheck and Predok are search scratch values reset by
 * DeikstraSystem.Restart.
 */
using UnityEngine;

[System.Serializable]
public class Waypoint
{
    public int id;
    public Transform mesh;
    public bool IsCheck;
    public int Predok;
    public float weight = 99999;

    public Waypoint(Transform Mesh, int Id)
    {
        id = Id;
        mesh = Mesh;
        IsCheck = false;
        weight = 999999f;
        Predok = -1;
    }
}
