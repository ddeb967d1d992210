using UnityEngine;

[System.Serializable]
public class MusicMixer : MonoBehaviour {
	
	public AudioClip[] tracks;
	
	// Use this for initialization
	void Start () {
		// tracks must not be empty; Random.Range with int bounds excludes the upper one, so every
		// index is valid.
		audio.clip = tracks[Random.Range(0, tracks.Length)];
		audio.volume = GameOptions.musicVolume;
		audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
		// Picks another random track when one ends, and may repeat the same one.
		if (!audio.isPlaying) {
			audio.clip = tracks[Random.Range(0, tracks.Length)];
			audio.volume = GameOptions.musicVolume;
			audio.Play();
		}
	}
}
