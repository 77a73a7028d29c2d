/*
 * Lets the hero pass through the parent's platform collider by disabling it while the hero is
 * inside this trigger and re-enabling it on exit.
 */
using UnityEngine;

public class pad_one_way : MonoBehaviour {
	
	public BoxCollider2D platform;
	
	void Start () {
		// Overwrites any collider assigned in the Inspector.
		platform = transform.parent.GetComponent<BoxCollider2D>();
	}
	
	void OnTriggerEnter2D(Collider2D her){
		if(her.tag == "hero"){
			platform.enabled = false;
		}
	}
	
	void OnTriggerExit2D(Collider2D her){
		if(her.tag == "hero"){
			platform.enabled = true;
		}
	}
}
