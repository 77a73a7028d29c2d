/*
 * Gives the hero the cloud effect on entering this trigger. The first entry calls heroInCloud with
 * timeEffect, and isCloud blocks repeats until the hero exits or the object is disabled.
 */
using UnityEngine;

public class cloud_AI : MonoBehaviour
{
    public float timeEffect = 7f;
    private GameObject hero;
    private herojump_script hr;
    private bool isCloud;

    void OnEnable()
    {
        isCloud = false;
        hero = GameObject.FindGameObjectWithTag("hero");
        hr = hero.GetComponent<herojump_script>();
    }

    void OnTriggerEnter2D(Collider2D her)
    {
        if (her.gameObject == hero)
        {
            if (!isCloud)
            {
                isCloud = true;
                hr.heroInCloud(timeEffect);
            }
        }
    }

    void OnTriggerExit2D(Collider2D her)
    {
        if (her.gameObject == hero)
        {
            isCloud = false;
        }
    }

    void OnDisable()
    {
        isCloud = false;
    }
}
