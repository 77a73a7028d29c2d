/*
 * A pooled turret that owns three bullet objects and fires them in turn while the hero is near.
 * When the hero enters its trigger, killTarget starts. Each cycle hides all bullets; if the hero
 * is less than 10 units above, it fires the three at 1 s intervals from spawnTransform. If the
 * hero is more than 12 units above, it returns the turret to the pool. DestroyTurret stops that
 * loop, hides head and body while the burst frames play, then restores the default look and
 * returns the turret. isActive stops repeated trigger entries from restarting the loop, and is
 * cleared 0.2 s after each enable.
 */
using System.Collections;
using UnityEngine;
using DigitalRuby.Pooling;

public class shoot_AI : MonoBehaviour
{

    private Transform targetTransform;
    private Transform myTransform;

    public Sprite[] Burst;

    public GameObject[] bullets;

    public Transform spawnTransform;

    private SpriteRenderer spriteRenderer;

    private AudioSource audioBurst;
    public AudioSource shotAudio;

    public Sprite stSprite;
    public GameObject explosion;

    private bool isActive;

    public SpriteRenderer headRenderer;
    public SpriteRenderer bodyRenderer;

    void OnEnable()
    {

        GameObject batBurstObj = GameObject.Find("batBurst");
        audioBurst = batBurstObj.GetComponent<AudioSource>();
        GameObject hero = GameObject.FindGameObjectWithTag("hero");
        targetTransform = hero.transform;
        myTransform = this.transform;

        spriteRenderer = this.GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = stSprite;

        headRenderer.enabled = true;
        bodyRenderer.enabled = true;

        explosion.SetActive(false);

        // Here and in the methods below, exactly three bullets are used, so bullets needs at least
        // three entries.
        for (int i = 0; i < 3; i++)
        {
            bullets[i].transform.position = spawnTransform.position;
            bullets[i].SetActive(false);
        }


        Invoke("Placer", 0.2f);
    }

    void Placer()
    {

        isActive = false;

    }

    void OnTriggerEnter2D(Collider2D her)
    {

        if (her.gameObject.tag == "hero" && !isActive)
        {
            isActive = true;
            StopAllCoroutines();
            StartCoroutine("killTarget");
        }
    }

    private IEnumerator killTarget()
    {
        while (true)
        {

            // Hiding every bullet first means each one is enabled afresh for the next volley.
            foreach(GameObject bullet in bullets)
            {
                bullet.SetActive(false);
            }

   

            // With the hero between 10 and 12 units above, a cycle neither fires nor recycles and
            // only waits. A hero below the turret gives a negative difference and counts as near.
            if ((targetTransform.position.y - myTransform.position.y) < 10f)
            {
                for (int i = 0; i < 3; i++)
                {
                    bullets[i].transform.position = spawnTransform.position;
                    bullets[i].SetActive(true);
                    shotAudio.Play();
                    // The shots are 1 s apart, so a firing cycle takes 3 s plus the 2 s wait at
                    // the end of the loop.
                    yield return new WaitForSeconds(1f);


                }

            }

            if ((targetTransform.position.y - myTransform.position.y) > 12f)
            {
                for (int i = 0; i < 3; i++)
                {
                    bullets[i].transform.position = spawnTransform.position;
                    bullets[i].SetActive(false);
                }

                isActive = false;
                spriteRenderer.sprite = stSprite;

                SpawningPool.ReturnToCache(gameObject);
                yield break;
            }

            yield return new WaitForSeconds(2f);
        }


    }

    private IEnumerator DestroyTurret()
    {
        audioBurst.Play();

        StopCoroutine("killTarget");
        CancelInvoke();

        explosion.SetActive(true);

        headRenderer.enabled = false;
        bodyRenderer.enabled = false;
        for (int i = 0; i < Burst.Length; i++)
        {
            spriteRenderer.sprite = Burst[i];
            yield return new WaitForSeconds(0.1f);


        }
        explosion.SetActive(false);

        StopCoroutine("killTarget");
        CancelInvoke();

        for (int i = 0; i < 3; i++)
        {
            bullets[i].transform.position = spawnTransform.position;
            bullets[i].SetActive(false);
        }
        isActive = false;
        spriteRenderer.sprite = stSprite;

        headRenderer.enabled = true;
        bodyRenderer.enabled = true;


        SpawningPool.ReturnToCache(gameObject);

    }

    void OnDisable()
    {
        isActive = false;
        headRenderer.enabled = true;
        bodyRenderer.enabled = true;
        spriteRenderer.sprite = stSprite;
        for (int i = 0; i < 3; i++)
        {
            bullets[i].transform.position = spawnTransform.position;
            bullets[i].SetActive(false);
        }

        explosion.SetActive(false);

    }
}
