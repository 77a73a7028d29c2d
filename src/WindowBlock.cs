/*
 * Tests 2D trigger entries for an object tagged hero while isActive is false.
 */
using UnityEngine;

public class WindowBlock : MonoBehaviour {

	bool isActive;
	Transform[] childTransforms;

	// Use this for initialization
	void Start () {
	
	
	
	}
	
	void OnTriggerEnter2D(Collider2D her){
		if (her.tag == "hero" && !isActive) {

		}
	}
}
