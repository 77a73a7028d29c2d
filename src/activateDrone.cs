/*
 * Wakes a drone_AI the first time the hero touches this trigger. The collider comes on 0.1 s after
 * enabling and goes off after that hit or on disable.
 */
using DigitalRuby.Pooling;
using UnityEngine;

public class activateDrone : MonoBehaviour
{
    public drone_AI drone;
    public BoxCollider2D myCollider;
    bool isActive;
    bool onEnabled;
    void OnEnable()
    {
        // onEnabled keeps repeated enables from queuing a second Placer call until OnDisable
        // clears it.
        if (!onEnabled)
        {
            onEnabled = true;
            Invoke("Placer", 0.1f);
        }
    }
    void Placer()
    {
        myCollider.enabled = true;
    }
    void OnTriggerEnter2D(Collider2D her)
    {

        if (her.gameObject.tag == "hero" && !isActive)
        {
            isActive = true;
            myCollider.enabled = false;
            drone.activateDroneDetector();
        }
    }
    void OnDisable()
    {
        isActive = false;
        onEnabled = false;
        myCollider.enabled = false;
    }
}
