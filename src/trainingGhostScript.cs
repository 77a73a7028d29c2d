using UnityEngine;

/// <summary>
/// The tutorial's ghost. It is not pooled, so the laser step only hides it.
/// </summary>
public class trainingGhostScript : MonoBehaviour {

	public void destroyGhost () {
		gameObject.SetActive (false);
	}
}
