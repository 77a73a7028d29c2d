using UnityEngine;

/// <summary>
/// Sits on the scene object "CoinsEffect"; gold pickups call effect() to play its particle burst.
/// </summary>
public class coinsEffect : MonoBehaviour {

	public void effect () {
		GetComponent<ParticleSystem> ().Play ();
	}
}
