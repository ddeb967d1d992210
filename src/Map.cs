/*
 * Serializable map entry; its name is loaded as a scene, and maxPlayers caps the player count.
 */
using UnityEngine;

[System.Serializable]
public class Map {
	public string name;
	public int id;
	public Texture2D preview;
	public int maxPlayers;
	
	public Map (string mapName, int mapId, int maxPlayer) {
		name = mapName;
		id = mapId;
		maxPlayers = maxPlayer;
	}
}
