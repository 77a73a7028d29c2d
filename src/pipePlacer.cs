/*
 * Half a second after being enabled, puts a pooled pipe on the left or right edge at x = ±8.1,
 * mirroring its scale on the left. It then checks once per second until the hero is more than 15
 * units above it, waits a further 0.5 s and returns the pipe to the SpawningPool cache.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DigitalRuby.Pooling;

public class pipePlacer : MonoBehaviour
{

    private Transform heroTransform;
    private Transform myTransform;

    void OnEnable()
    {
        CancelInvoke();
        Invoke("Placer",0.5f);
    }

    private void Placer()
    {

        myTransform = transform;

        float pos_y = myTransform.position.y;

        // The integer Random.Range(0, 2) yields only 0 or 1, so exactly one of the two branches
        // below runs.
        int r = Random.Range(0, 2);

        if (r == 0)
        {
            myTransform.position = new Vector3(-8.1f, pos_y, 0);
            myTransform.localScale = new Vector3(-1f, 1f, 1f);
        }

        if (r == 1)
        {
            myTransform.position = new Vector3(8.1f, pos_y, 0);
            myTransform.localScale = new Vector3(1f, 1f, 1f);
        }

        heroTransform = GameObject.FindGameObjectWithTag("hero").transform;

        StartCoroutine("SelfDestroy");
    }

    IEnumerator SelfDestroy()
    {
        while(true)
        {
            if(heroTransform.position.y - myTransform.position.y>15f)
            {
                yield return new WaitForSeconds(0.5f);
                CancelInvoke();
                SpawningPool.ReturnToCache(myTransform.gameObject);
                yield break;
            }

            yield return new WaitForSeconds(1f);
        }
    }

    void OnDisable()
    {
        CancelInvoke();
        StopCoroutine("SelfDestroy");
    }
}
