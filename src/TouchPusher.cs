/*
 * Follows touchTransform each frame and, once per enabling, throws the hero up and away from it at
 * 5 units per second on each axis. OnEnable switches the object off 0.05 seconds later, which also
 * resets isActive for the next enabling.
 */
using UnityEngine;

public class TouchPusher : MonoBehaviour
{
    public Transform touchTransform;
    public Rigidbody2D heroRB;

	Transform myTransform;

	void Start ()
	{
		myTransform = transform;
	}

	void OnEnable () {
		Invoke ("DisableManually", 0.05f);
	}

	void DisableManually () {
		isActive = false;
		gameObject.SetActive(false);
	}

	void Update ()
	{
		myTransform.position = touchTransform.position;
	}

	bool isActive = false;

	void OnTriggerEnter2D (Collider2D her)
	{
		if (her.tag == "hero" && !isActive)
		{
			isActive = true;
			heroRB.velocity = new Vector2 (her.gameObject.transform.position.x < myTransform.position.x ? -5 : 5, 5);
		}
	}
	void OnTriggerStay2D (Collider2D her)
	{
		if (her.tag == "hero" && !isActive)
		{
			isActive = true;
			heroRB.velocity = new Vector2 (her.gameObject.transform.position.x < myTransform.position.x ? -5 : 5, 5);
		}
	}
}
