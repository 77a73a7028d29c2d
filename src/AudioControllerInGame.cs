/*
 * Loops one randomly chosen background track and pauses or resumes all audio from the saved
 * isMusic setting.
 */
using UnityEngine;

public class AudioControllerInGame : MonoBehaviour {

	public AudioSource[] soundsTrack;
	
	AudioListener aListener;

	// Use this for initialization
	void Start () {

			// The integer Random.Range excludes 6, so the index is 0 to 5 and soundsTrack needs
			// six entries.
			int track = Random.Range(0, 6);
			
			soundsTrack[track].loop=true;
			soundsTrack[track].Play();
		
		aListener = this.gameObject.GetComponent<AudioListener> ();
		
		int setting = PlayerPrefs.GetInt ("isMusic");
		if (setting == 1) AudioListener.pause = false;
		if (setting == 0) AudioListener.pause = true;
	}
}
