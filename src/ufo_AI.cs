/*
 * Places a pooled UFO at x 8.5 or -8.5 and pushes or pulls the hero along a fixed direction while
 * the hero is in its beam trigger. Placer runs 0.07 s after enable and picks the side. It also
 * starts ufoLight, which switches forceSign and the light sprite on a 4 s cycle, and
 * HeightChecker, which returns the UFO to the pool once the hero is far above.
 */
using UnityEngine;
using System.Collections;
using DigitalRuby.Pooling;

public class ufo_AI : MonoBehaviour
{
    private GameObject hero;
    private Rigidbody2D heroRigid;
    private bool inBeam;
    private Vector3 force;
    private Transform ufoTransform;
    public GameObject UFO;
    private float forceSign;
    private SpriteRenderer sprite;
    public Sprite goodLight;
    public Sprite badLight;
    public Transform lighTransform;

    void OnEnable()
    {
        StopAllCoroutines();
        Invoke("Placer", 0.07f);
    }


    void Placer()
    {
        hero = GameObject.FindGameObjectWithTag("hero");
        ufoTransform = UFO.transform;
        // random is 0 or 1 because the int Range excludes 2. A 0 puts the UFO at x 8.5 tilted -50
        // degrees, and a 1 mirrors it to the left and negates the light's x scale.
        int random = Random.Range(0,2);
        if (random == 0)
        {
            ufoTransform.position = new Vector2(8.5f, ufoTransform.position.y + 10f);
            ufoTransform.eulerAngles = new Vector3(0, 0, -50);
            lighTransform.eulerAngles = new Vector3(0, 0, 0);
            lighTransform.localScale = new Vector2(2.655776f, 2.225442f);
        }
        if (random == 1)
        {
            ufoTransform.position = new Vector2(-8.5f, ufoTransform.position.y + 10f);
            ufoTransform.eulerAngles = new Vector3(0, 0, 50);
            lighTransform.eulerAngles = new Vector3(0, 0, 0);
            lighTransform.localScale = new Vector2(-2.655776f, 2.225442f);
        }
        StartCoroutine("HeightChecker");
        sprite = gameObject.GetComponent<SpriteRenderer>();
        heroRigid = hero.GetComponent<Rigidbody2D>();
        StartCoroutine("ufoLight");
        // Set once at placement, the beam force points from this object toward the UFO; its sign
        // comes from forceSign.
        force = ufoTransform.position - gameObject.transform.position;
    }
    void OnDisable()
    {
        inBeam = false;
        CancelInvoke();
        StopAllCoroutines();
    }
    IEnumerator ufoLight()
    {
        while(true)
        {
            // In each 4 s cycle the bad light comes on at 1.5 s (forceSign = -1) and the good light
            // at 2.5 s (forceSign = 1).
            Invoke("timerTRUE", 2.5f);
            Invoke("timerFALSE", 1.5f);
            yield return new WaitForSeconds(4f);
        }
    }
    public void timerTRUE()
    {
        forceSign = 1f;
        sprite.sprite = goodLight;
    }
    public void timerFALSE()
    {
        sprite.sprite = badLight;
        forceSign = -1f;
    }
    void OnTriggerEnter2D(Collider2D her)
    {
        // The hero is matched here by object name, not by tag.
        if (her.gameObject.name == "Hero")
        {
            inBeam = true;
        }
    }
    void FixedUpdate()
    {
        if (inBeam)
            hit();
    }
    void hit()
    {
        // With forceSign 1 the force points toward the UFO, and with -1 it points away. While
        // forceSign is still 0 on the first placement, no force is applied.
        heroRigid.AddForce(force * forceSign);
    }
    void OnTriggerExit2D(Collider2D her)
    {
        if (her.gameObject.name == "Hero")
        {
            inBeam = false;
        }
    }
    IEnumerator HeightChecker()
    {
        Transform heroTr = hero.transform;
        while (true)
        {
            // This is checked every 2 s. The 0.5 s wait comes before CancelInvoke, which also
            // drops any light timers still pending.
            if (heroTr.position.y - ufoTransform.position.y > 15f)
            {
                yield return new WaitForSeconds(0.5f);
                CancelInvoke();
                SpawningPool.ReturnToCache(ufoTransform.gameObject);
                break;
            }
            yield return new WaitForSeconds(2f);
        }
    }
}
