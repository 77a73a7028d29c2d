/*
 * One-shot hero trigger: the first contact disables the collider and starts the final-fight
 * drone's detector cycle, and isActive is never reset.
 */
using DigitalRuby.Pooling;
using UnityEngine;

public class activateDroneFF : MonoBehaviour
{
    public drone_AI_finalFight drone;
    public BoxCollider2D myCollider;
    bool isActive;
    void OnTriggerEnter2D(Collider2D her)
    {

        if (her.gameObject.tag == "hero" && !isActive)
        {
            isActive = true;
            myCollider.enabled = false;
            drone.activateDroneDetector();
        }
    }
}
