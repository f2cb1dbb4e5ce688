/*
 * Picks one background clip from the current level number and plays it once the object starts.
 */
using UnityEngine;

public class BG_Music : MonoBehaviour 
{
	public AudioClip[] Background_Music;
	[HideInInspector]
	private AudioSource Music_Player;
	
	int Episode_Num;

	void Start () 
	{
		Episode_Num =game_data.Instance.level_no;
		Music_Player = GetComponent<AudioSource>();
		// Levels count from 1, so level 1 plays element 0; level 0 or past the array end throws.
		Music_Player.clip = Background_Music[Episode_Num - 1];
		Music_Player.Play();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
