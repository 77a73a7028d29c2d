/*
 * While the hero is inside this trigger, pushes the hero horizontally away from the side the pipe
 * sits on, using blowForce as the force. Entering or staying in the trigger sets a flag.
 * FixedUpdate applies the force and clears the flag, so a push happens once per physics step only
 * while trigger callbacks keep reporting contact.
 */
using UnityEngine;

public class pipeBlow : MonoBehaviour
{

    private Transform myTransform;
    private Vector2 blowDirection;

    private GameObject hero;
    private Rigidbody2D heroRigid;

    public float blowForce;

    private bool  inTheBlowZone;


    void OnEnable()
    {
        myTransform = transform.parent;
        hero = GameObject.FindGameObjectWithTag("hero");
        heroRigid = hero.GetComponent<Rigidbody2D>();
        // Read after pipePlacer has moved the pipe to its edge at 0.5 s.
        Invoke("DefineDirection",0.6f);

    }

    void DefineDirection()
    {
        // At exactly 0 blowDirection stays as it was.
        float pipePosX = myTransform.position.x;

        if (pipePosX < 0)
        {
            // A pipe on the left (x < 0) blows to the right with +blowForce, and a pipe on the
            // right blows to the left.
            blowDirection = new Vector2(blowForce, 0);
        }

        if (pipePosX > 0)
        {
            blowDirection = new Vector2(-blowForce, 0);
        }

    }



    void FixedUpdate()
    {
        if(inTheBlowZone)
        {
            heroRigid.AddForce(blowDirection);
            inTheBlowZone = false;
        }

    }

    void OnTriggerEnter2D(Collider2D her)
    {

        if(her.gameObject == hero)
        {
            inTheBlowZone = true;
        }
    }

    void OnTriggerStay2D(Collider2D her)
    {

        if (her.gameObject == hero)
        {
            inTheBlowZone = true;
        }
    }

    void OnTriggerExit2D(Collider2D her)
    {

        if (her.gameObject == hero)
        {
            inTheBlowZone = false;
        }
    }

}
