/*
 * Pulls the hero toward the hole while the hero is inside its trigger, with a force that grows
 * with the hero's distance from the hole.
 */
using UnityEngine;
using DigitalRuby.Pooling;

public class SuckingHoles_AI : MonoBehaviour {

    private Transform myTransform;
    private Vector2 blowDirection;
    private GameObject hero;
    private Rigidbody2D heroRigid;
    private Vector2 direction;
    private bool inZone;

    void OnEnable()
    {
        myTransform = transform.parent;
        hero = GameObject.FindGameObjectWithTag("hero");
        heroRigid = hero.GetComponent<Rigidbody2D>();
    }

    void OnDisable()
    {
        inZone = false;
    }

    void DefineDirection()
    {
        // The vector runs from hero to hole, so AddForce pulls inward. Its length is the distance,
        // so a hero 2 units away gets a force of 2.6 each physics step.
        direction = transform.position - hero.transform.position;
        blowDirection = new Vector2(direction.x, direction.y);
    }
	void FixedUpdate () {
        DefineDirection();

        if(inZone)
        {
            heroRigid.AddForce(blowDirection * 1.3f);
        }
	}

    void OnTriggerEnter2D(Collider2D her)
    {
        if(her.gameObject == hero)
        {
            inZone = true;
        }
    }
    void OnTriggerExit2D(Collider2D her)
    {
        if (her.gameObject == hero)
        {
            inZone = false;
        }
    }
}
