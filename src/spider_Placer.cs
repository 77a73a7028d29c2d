/*
 * Moves the object to x -35 on enable, then 0.07 s later to x 0, 25 units lower.
 */
using UnityEngine;

public class spider_Placer : MonoBehaviour {

    void OnEnable()
    {
        transform.position = new Vector2(-35, transform.position.y);
        Invoke("Placer", 0.07f);
    }

    void Placer()
    {
        transform.position = new Vector2(0, transform.position.y - 25f);
    }
}
