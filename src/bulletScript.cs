/*
 * A pooled bullet that, each time it is enabled, gets a single push of force 700 toward a point
 * one unit above the hero. The hero is found by tag only once and then kept.
 */
using UnityEngine;

public class bulletScript : MonoBehaviour {


    private float startSpeed;
    private Vector3 direction;
    public Rigidbody2D rgBody;

    private Transform heroTr;
    private Vector3 startPos;


    

    private void OnEnable()
    {

        if (heroTr == null)
        {
            heroTr = GameObject.FindGameObjectWithTag("hero").transform;
        }

        startSpeed = 700f;

        direction = heroTr.position + Vector3.up - transform.position;
        rgBody.AddForce(direction.normalized * startSpeed);


    }
}
