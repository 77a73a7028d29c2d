/*
 * On a left click, moves this object to the clicked world point on z 0 and turns its collider on
 * for 0.1 seconds.
 */
using UnityEngine;

public class GoldCollector : MonoBehaviour {
    public Collider2D myCollider;
    public Transform myTransform;
    private Vector3 mouseClick;
    private bool mouse0Pressed;

    void Update(){
        if (Input.GetMouseButtonDown(0))
        {
            mouseClick = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mouse0Pressed = true;
            mouseClick.z = 0;
        }
       
        if (mouse0Pressed)
        {
            myTransform.position = mouseClick;
            // Drops any pending disable, so a quick second click restarts the full 0.1-second
            // window.
            CancelInvoke();
            myCollider.enabled = true;
            Invoke("ColliderDisabler", 0.1f);
            mouse0Pressed = false;
        }
    }

    void ColliderDisabler()
    {
        myCollider.enabled = false;
    }

}
