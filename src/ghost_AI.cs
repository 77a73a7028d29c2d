using UnityEngine;
using DigitalRuby.Pooling;

/// <summary>
/// Pooled ghost; its freeze comes from GhostFreezeEffect on the same object.
/// </summary>
public class ghost_AI : MonoBehaviour {

	/// <summary>
	/// Called by the laser: the ghost vanishes and goes back to the pool.
	/// </summary>
	public void destroyGhost () {
		SpawningPool.ReturnToCache (gameObject);
	}
}
