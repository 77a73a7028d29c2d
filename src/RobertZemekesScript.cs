using UnityEngine;

public class RobertZemekesScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Orthographic size is half the view height, so this keeps the visible width fixed at 20.6
        // world units.
        Camera.main.orthographicSize = 10.3f * Screen.height / Screen.width;
    }
}
