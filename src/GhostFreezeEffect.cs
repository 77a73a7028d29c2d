/*
 * Freezes the hero once, through freeze_hero(7), when it enters this trigger; each time the object
 * is enabled, it can freeze again.
 */
using UnityEngine;

public class GhostFreezeEffect : MonoBehaviour {

	private bool isActive;

	public void OnEnable () {
		isActive = false;
	}

	public void OnDisable()
	{
		isActive = false;
	}

    public void OnTriggerEnter2D(Collider2D her)
    {
		if (her.gameObject.tag == "hero" && !isActive) {
			isActive = true;
			herojump_script heroJump = her.GetComponent<herojump_script> ();
			heroJump.freeze_hero (7);
		}
    }
}
