/*
 * A pooled group of fragments. Shortly after being enabled, each fragment is stopped and, with
 * even odds, shown at a random spot within 4 units of the centre line and of the group's height.
 * After 6 s all fragments are hidden and the group returns to the pool.
 */
using DigitalRuby.Pooling;
using UnityEngine;

public class towerFragments_AI : MonoBehaviour
{
    public GameObject[] fragments;

    private Transform heroTransform;
    private Transform myTransform;

    /// <summary>
    /// Indexed in step with fragments, so it needs at least as many entries.
    /// </summary>
    public Rigidbody2D[] myRgBody2D;

    private void OnEnable()
    {
        Invoke("Placer", 0.01f);
    }

    private void Placer()
    {

        Invoke("BackToPool",6f);

        myTransform = transform;
        heroTransform = GameObject.FindGameObjectWithTag("hero").transform;

        for (int i = 0; i < fragments.Length; i++)
        {
            myRgBody2D[i].velocity = new Vector2(0, 0);

            if (Random.Range(0, 2) == 1)
            {
                fragments[i].SetActive(true);
                fragments[i].transform.position = new Vector3(Random.Range(-4f, 4f), myTransform.position.y + Random.Range(-4f, 4f));

            }
        }
    }

    private void BackToPool()
    {
        for (int i = 0; i < fragments.Length; i++)
        {
            fragments[i].SetActive(false);
        }
        CancelInvoke();
        SpawningPool.ReturnToCache(gameObject);

    }

    private void OnDisable()
    {
        CancelInvoke();
    }
}
