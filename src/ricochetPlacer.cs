/*
 * Half a second after being enabled, puts its object on the left or right edge at x = ±5, flipping
 * the x scale on the left. Every 2 s it checks whether the hero has climbed more than 15 units
 * above it, and if so returns it to the pool 0.5 s later.
 */
using System.Collections;
using DigitalRuby.Pooling;
using UnityEngine;

public class ricochetPlacer : MonoBehaviour
{
    private Transform heroTransform;
    private Transform myTransform;

    private void OnEnable()
    {
        // Stops any coroutine still attached before a fresh Placer run starts a new check.
        StopAllCoroutines();
        heroTransform = GameObject.FindGameObjectWithTag("hero").transform;
        myTransform = transform;
        Invoke("Placer", 0.5f);
    }

    private void Placer()
    {
        if (Random.Range(0, 2) == 1)
        {
            myTransform.position = new Vector2(5, myTransform.position.y);
            myTransform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            myTransform.position = new Vector2(-5, myTransform.position.y);
            myTransform.localScale = new Vector3(-1, 1, 1);
        }
        StartCoroutine("HeightChecker");
    }

    private IEnumerator HeightChecker()
    {
        while (true)
        {
            if (heroTransform.position.y - myTransform.position.y > 15f)
            {
                
                yield return new WaitForSeconds(0.5f);
                CancelInvoke();
                SpawningPool.ReturnToCache(gameObject);
                yield break;
            }

            yield return new WaitForSeconds(2f);
        }
    }
}
