/*
 * Places a hole at a random x between -4 and 4 on enable. Once the hero has climbed more than 15
 * units above it, the hole is returned to the pool.
 */
using UnityEngine;
using System.Collections;
using DigitalRuby.Pooling;

public class SuckingPlacer : MonoBehaviour {

    private Transform heroTransform;
    private Transform myTransform;

    void OnEnable()
    {
        myTransform = transform;
        float yP = myTransform.position.y;
        myTransform.position = new Vector3(Random.Range(-4f, 4f), yP, 0);
        heroTransform = GameObject.FindGameObjectWithTag("hero").transform;
        StartCoroutine("SelfDestroy");
    }

    IEnumerator SelfDestroy()
    {
        while(true)
        {
            // Waits first, so the check reads the place the spawner gave the hole after OnEnable.
            yield return new WaitForSeconds(1f);
            // The check runs once per second, and the hole lingers another 0.5 s after the gap is
            // seen.
            if (heroTransform.position.y - myTransform.position.y > 15f)
            {
                yield return new WaitForSeconds(0.5f);
                SpawningPool.ReturnToCache(gameObject);
            }
        }
    }
}
