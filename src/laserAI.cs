/*
 * A pooled laser beam that is a child of the object it controls. Half a second after being
 * enabled, it centres its parent horizontally and starts flashing: every 3 s the collider, line,
 * particle child and sound all flip together. While the beam is on, touching the hero freezes the
 * hero for 7. SelfDestroy returns the parent to the pool once the hero is more than 15 units above
 * it.
 */
using UnityEngine;
using System.Collections;
using DigitalRuby.Pooling;

public class laserAI : MonoBehaviour
{

    private LineRenderer myLine;
    private BoxCollider2D myBox;
    private Transform particle;
    private bool isActive = true;
    private bool isMuted;

    private Transform heroTransform;
    private Transform myTransform;
    private herojump_script heroJump;

    public AudioSource audio;



    void OnEnable()
    {
        Invoke("Placer", 0.5f);
    }

    private void Placer()
    {

        heroTransform = GameObject.FindGameObjectWithTag("hero").transform;
        heroJump = heroTransform.gameObject.GetComponent<herojump_script>();
        // myTransform is the parent, so the parent is what gets centred, height-checked and
        // returned to the pool.
        myTransform = transform.parent;

        myLine = gameObject.GetComponent<LineRenderer>();
        myLine.sortingOrder = 16;

        myBox = gameObject.GetComponent<BoxCollider2D>();
        particle = transform.GetChild(0);

        StartCoroutine("SelfDestroy");
        StartCoroutine("Toggler");

        myTransform.position = new Vector3(0, myTransform.position.y, 0);
    }

    void OnTriggerEnter2D(Collider2D her)
    {
        if(her.gameObject.tag == "hero" && isActive)
        {
            isActive = false;
            heroJump.freeze_hero(7f);
        }
    }

    IEnumerator Toggler()
    {

        while (true)
        {
            // The collider and the line start in whatever state the prefab has and are toggled in
            // step, so the beam is visible only while it can hit.
            myBox.enabled = !myBox.enabled;
            myLine.enabled = !myLine.enabled;
            isMuted = !isMuted;

            
            particle.gameObject.SetActive(myBox.enabled);

            // isMuted flips together with the collider: audio stops on one phase and plays on the
            // other.
            if(isMuted)
            {
                audio.Stop();
            }
            else
            {
                audio.Play();
            }

            yield return new WaitForSeconds(3f);
            // isActive is re-armed only after each 3 s phase, so a hero who stays in the beam is
            // frozen at most once per phase.
            isActive = true;
        }



    }

    IEnumerator SelfDestroy()
    {
        while (true)
        {
            if (heroTransform.position.y - myTransform.position.y > 15f)
            {
                StopCoroutine("Toggler");
                CancelInvoke();
                yield return new WaitForSeconds(0.5f);
                SpawningPool.ReturnToCache(myTransform.gameObject);
                yield break;
            }
            yield return new WaitForSeconds(1f);
        }
    }

}
