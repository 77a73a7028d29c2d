/*
 * Half a second after being enabled (0.4 s), puts the turret at x = ±4.6 on a random side and sets
 * the scale and local offsets of head and body for that side. On the right, they keep their
 * authored facing and sit headX and bodyX to the left. On the left, they are mirrored and offset
 * to the right.
 */
using UnityEngine;

public class turretPlacer : MonoBehaviour
{

    public Transform head;
    public Transform body;

    public float headX;
    public float bodyX;

    private void OnEnable()
    {
        Invoke("Placer", 0.4f);
    }

    void Placer()
    {

        int side = Random.Range(0, 2);

        if (side == 1)
        {
            gameObject.transform.position = new Vector2(4.6F, gameObject.transform.position.y);
            head.localScale = new Vector3(1f, 1f, 1f);
            body.localScale = new Vector3(1f, 1f, 1f);
            head.localPosition = new Vector3(-headX, 0f, 0f);
            body.localPosition = new Vector3(-bodyX, 0f, 0f);
        }
        if (side == 0)
        {
            gameObject.transform.position = new Vector2(-4.6F, gameObject.transform.position.y);
            head.localScale = new Vector3(-1f, 1f, 1f);
            body.localScale = new Vector3(-1f, 1f, 1f);
            head.localPosition = new Vector3(headX,0f, 0f);
            body.localPosition = new Vector3(bodyX, 0f, 0f);
        }
    }
}
