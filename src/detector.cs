/*
 * Drives a pooled trap detector. Enabling resets it to green sprites and particles and hides the
 * stone, and the hero's first trigger entry turns it red, shows the stone and plays audio.
 * SelfDestroy waits 5 s, then checks each second until the hero is 10 units above the parent. At
 * that point it resets the trap and returns the parent to the SpawningPool cache.
 */
using System.Collections;
using UnityEngine;
using DigitalRuby.Pooling;

public class detector : MonoBehaviour
{
    public ParticleSystem leftParticle;
    public ParticleSystem rightParticle;
    public SpriteRenderer leftSprite;
    public SpriteRenderer rightSprite;
    public GameObject stone;
    public Sprite redSprite;
    public Sprite greenSprite;
    public AudioSource audio;

    private Transform heroTransform;
    private Transform myTransform;
    private bool isActive;

    void OnEnable()
    {
        isActive = false;
        leftSprite.sprite = greenSprite;
        rightSprite.sprite = greenSprite;
        leftParticle.startColor = new Color(0, 250, 0);
        rightParticle.startColor = new Color(0, 250, 0);
        stone.transform.localPosition = new Vector3(0f, 20f, 0f);
        stone.SetActive(false);
        heroTransform = GameObject.FindGameObjectWithTag("hero").transform;
        myTransform = transform.parent;
        // Clearing old coroutines first keeps a single SelfDestroy countdown running per use.
        StopAllCoroutines();
        StartCoroutine("SelfDestroy");
    }

    void OnTriggerEnter2D(Collider2D her)
    {
        if (her.gameObject.tag == "hero" && !isActive)
        {
            isActive = true;
            leftParticle.startColor = new Color(250, 0, 0);
            rightParticle.startColor = new Color(250, 0, 0);
            leftSprite.sprite = redSprite;
            rightSprite.sprite = redSprite;
            stone.SetActive(true);
            audio.Play();
        }
    }

    IEnumerator SelfDestroy()
    {
        yield return new WaitForSeconds(5f);
        while (true)
        {
            // For example, with the parent at y 50, recycling happens at the first check after the
            // hero passes y 60.
            if (heroTransform.position.y > myTransform.position.y + 10f)
            {
                isActive = false;
                leftSprite.sprite = greenSprite;
                rightSprite.sprite = greenSprite;
                leftParticle.startColor = new Color(0, 250, 0);
                rightParticle.startColor = new Color(0, 250, 0);
                // Child 3 of the parent gets the same local position that the stone gets on
                // enable.
                myTransform.GetChild(3).localPosition = new Vector3(0f, 20f, 0f);
                stone.SetActive(false);
                SpawningPool.ReturnToCache(transform.parent.gameObject);
                yield break;
            }
            else yield return new WaitForSeconds(1);
        }
    }
}
