/*
 * Cuts the hero's velocity to a fifth on contact, for example (5, -10) to (1, -2), then pushes it
 * up with a force of 140.
 */
using UnityEngine;

public class worm_collide : MonoBehaviour {
	
	void OnTriggerEnter2D(Collider2D her){
		if (her.gameObject.tag == "hero") {
			Rigidbody2D rigidbody = her.GetComponent<Rigidbody2D>();
			rigidbody.velocity = new Vector2(rigidbody.velocity.x * 0.2f, rigidbody.velocity.y*0.2f);
			her.GetComponent<Rigidbody2D>().AddForce(new Vector2(0,140));
		}
	}
}
