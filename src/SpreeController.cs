using UnityEngine;

/// <summary>
/// One spree entry: its text, time, kill count and sound; set in the inspector.
/// </summary>
[System.Serializable]
public class Spree
{
	public string text;
	public float time;
	public int kills;
	public bool longer;
	public AudioClip sound;
}

public class SpreeController : MonoBehaviour 
{
	public Spree[] sprees;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
