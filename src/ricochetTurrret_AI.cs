/*
 * A turret that fires the first time the hero enters its trigger. It fires five volleys 1.2 s
 * apart, and each volley takes three pooled "br" objects from the SpawningPool and places one at
 * each of the first three spawn points. isActive blocks further triggers until OnDisable resets
 * it. Laserkilled stops the firing, plays the explosion frames with the shards shown, restores the
 * default look and returns the turret to the pool.
 */
using System.Collections;
using UnityEngine;
using DigitalRuby.Pooling;

public class ricochetTurrret_AI : MonoBehaviour
{
    /// <summary>
    /// Needs at least three entries, because shot uses indexes 0 to 2.
    /// </summary>
    public Transform[] spawnPoint;
    bool flag;
    bool isActive;

    public AudioSource audio;

    

    public Sprite[] explosionSprites;
    public GameObject shards;


    public SpriteRenderer myRenderer;

    public Sprite defaultSprite;


    void OnTriggerEnter2D(Collider2D her)
    {
        if (her.gameObject.tag == "hero" && !isActive)
        {
            isActive = true;
            StartCoroutine("shot");
        }             

    }


    private IEnumerator shot()
    {
        for (int i = 0; i < 5; i++)
        {
            GameObject BulletPoint1 = SpawningPool.CreateFromCache("br");
            BulletPoint1.transform.position = spawnPoint[0].position;

            GameObject BulletPoint2 = SpawningPool.CreateFromCache("br");
            BulletPoint2.transform.position = spawnPoint[1].position;

            GameObject BulletPoint3 = SpawningPool.CreateFromCache("br");
            BulletPoint3.transform.position = spawnPoint[2].position;

            audio.Play();

            yield return new WaitForSeconds(1.2f);

        }
    }


    void OnDisable()
    {


        flag = false;
        isActive = false;
        shards.SetActive(false);
        myRenderer.sprite = defaultSprite;

        StopAllCoroutines();
    }


    private IEnumerator Laserkilled()
    {

        StopCoroutine("shot");
        isActive = true;

        shards.SetActive(true);
         for(int i=0;i<explosionSprites.Length;i++)
         {
             myRenderer.sprite = explosionSprites[i];
             yield return new WaitForSeconds(0.1f);

         }

        flag = false;
        isActive = false;
        shards.SetActive(false);
        myRenderer.sprite = defaultSprite;

        SpawningPool.ReturnToCache(gameObject);
        yield break;
    }


}
