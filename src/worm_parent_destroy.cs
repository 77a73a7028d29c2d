/*
 * Returns this pooled object to the pool once the hero is more than 25 units above it, checking
 * once per second from each enable.
 */
using UnityEngine;
using System.Collections;
using DigitalRuby.Pooling;

public class worm_parent_destroy : MonoBehaviour {

	Transform hero;
	Transform my_transform;
	
	void OnEnable() {
		hero = GameObject.FindWithTag ("hero").GetComponent<Transform>();
		my_transform=this.GetComponent<Transform>();
		// Stopping first keeps a single SelfDestroy loop per enable.
		StopAllCoroutines ();
		StartCoroutine ("SelfDestroy");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator SelfDestroy(){
		while (true) {
			if(hero.position.y - my_transform.position.y > 25){
				SpawningPool.ReturnToCache(this.gameObject);
			}
			yield return new WaitForSeconds(1);
		}
	}

	void OnDisable(){
		// A later enable then starts one fresh check loop.
		StopAllCoroutines ();
	}

}
