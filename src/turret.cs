/*
 * Once Placer has run 0.15 s after enabling, turns the turret toward the hero each physics step,
 * but only while the hero is within 10 units vertically.
 */
using UnityEngine;

public class turret : MonoBehaviour {


    public float speedRotation = 5;

    private Transform targetTransform;
    private Transform myTransform;

    private bool isActive;
    

    void OnEnable()
    {

        Invoke("Placer", 0.15f);

    }


    void Placer()
    {
        targetTransform = GameObject.FindGameObjectWithTag("hero").transform;
        myTransform = this.transform;
        isActive = true;
    }

    void FixedUpdate()
    {
        if (isActive)
        {
            Vector3 targetPosition = targetTransform.position;
        Quaternion rotation;

     if (myTransform.position.x < 0)
     {
         // Subtracting Vector3.left adds one unit of x to the aim vector for a turret on the left,
         // and the other branch subtracts one unit for a turret on the right.
         rotation = Quaternion.LookRotation(targetPosition - transform.position - Vector3.left);
     }
     else
     {
         rotation = Quaternion.LookRotation(targetPosition - transform.position - Vector3.right);
     }

     // Only the z and w parts are kept, leaving a turn about the z axis in the 2D plane.
     rotation.x = 0.0f;
     rotation.y = 0.0f;

     float dy = myTransform.position.y - targetTransform.position.y;
     if (dy <= 10 && dy >= -10)
     {
         // Slerp clamps its fraction to 0..1, so the default speedRotation of 5 snaps straight to
         // the target each step.
         transform.rotation = Quaternion.Slerp(transform.rotation, rotation, speedRotation);
     }
        }
    }

    void OnDisable()
    {
        isActive = false;
    }


}
