using UnityEngine;

public class time_scaler : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Resets time scale when the scene starts, undoing any pause left from before.
		Time.timeScale = 1;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
