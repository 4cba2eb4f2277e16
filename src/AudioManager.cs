/*
 * Keeps a persistent object that plays named sounds and the music; KillMusic starts a 1.5-second
 * ramp that Update applies to the music pitch each frame, and ResetMusic ends it and restarts the
 * track at pitch 1.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public AudioSource CannonSound;
	public AudioSource GameOver;
	public AudioSource Button;

	public AudioSource Music;

	private bool bKillMusic;
	private float KillMusicEnd;
	private float KillMusicStart;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if (bKillMusic) {
			// Falls from 1 at KillMusic to 0 after 1.5 s; 0.75 s in gives 0.5.
			float t = (KillMusicEnd - Time.time)/(KillMusicEnd-KillMusicStart);
			if(t < 0){
				t = 0;
			}

			Music.pitch = t;
		}
	}

	public void KillMusic(){
		bKillMusic = true;
		KillMusicStart = Time.time;
		KillMusicEnd = Time.time + 1.5f;
	}

	public void ResetMusic(){
		bKillMusic = false;
		Music.Stop ();
		Music.pitch = 1;
		Music.Play ();
	}

	public void PlaySound(string sound){
		if ( sound == "Cannon") {
			CannonSound.Play ();
		}

		if(sound == "GameOver"){
			GameOver.Play();
		}

		if (sound == "Button") {
			Button.Play ();
		}
	}
}
