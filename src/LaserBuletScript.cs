/*
 * A pooled projectile that, each time it is enabled, turns to match headTr and is pushed once
 * toward the hero's current position with a force of 400. It switches itself off when it touches a
 * wall or a touch-tagged object. When it hits the hero, it calls freeze_hero with 7 and then
 * switches itself off.
 */
using UnityEngine;

public class LaserBuletScript : MonoBehaviour
{
    private float startSpeed;
    private Vector3 direction;
    public Rigidbody2D rgBody;

    private Transform heroTr;
    private Vector3 startPos;

    private herojump_script heroJump;
    public Transform headTr;

    private void OnEnable()
    {
        startSpeed = 400f;

        if (heroTr == null)
        {
            // The hero transform is kept across reuses, so only the first enable searches by tag.
            heroTr = GameObject.FindGameObjectWithTag("hero").transform;
        }

        transform.rotation = headTr.rotation;

        direction = heroTr.position - transform.position;
        // The velocity left from an earlier use is cleared, so the shot flies only toward the hero.
        rgBody.velocity = new Vector2(0, 0);
        rgBody.AddForce(direction.normalized * startSpeed);
        
    }

    void OnTriggerEnter2D(Collider2D her)
    {
        if (her.tag == "wall" || her.tag == "touch")
        {
            gameObject.SetActive(false);
        }

        if(her.tag =="hero")
        {
            her.gameObject.GetComponent<herojump_script>().freeze_hero(7f);
            gameObject.SetActive(false);
        }
    }

}
