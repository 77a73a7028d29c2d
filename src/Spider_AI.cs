/*
 * Drives a pooled enemy that walks toward the object tagged "touch" and destroys it if that object
 * stays still while touching the spider. OnEnable hands setup to Starter 0.5 s later. Starter
 * turns on movement, hides the detector sprites in pairs and schedules stopPursuit at 12 s. Update
 * steers toward the platform and starts or stops the walking animation. OnTriggerEnter2D and
 * Discharge decide whether destroyPlatform runs. stopPursuit freezes the spider, Die pools it 3 s
 * later, and BackToPool undoes all state on Die and on every disable.
 */
using UnityEngine;
using System.Collections;
using DigitalRuby.Pooling;

public class Spider_AI : MonoBehaviour {

    public Sprite[] image;
    private SpriteRenderer sprite;
    private GameObject platform;
    private Transform transformPlatform;
    private create_pad_script script;
    private float speed;

    public GameObject Razor;
    public Sprite[] burstR;
    private SpriteRenderer spriteRendererRazor;
    private Transform transformRazor;
    private int i;
    private bool animationMoving;
    public AudioSource movingAudio;
    public AudioSource destroyAudio;
    public GameObject[] detectorsSprite;
    public CircleCollider2D colliderSpider;

    private bool isMoveAllowed;
    private bool isCharging;
    private Vector3 firstPosition;
    private Transform platformTransform;
    private bool isActive = true;
    private float startRadius;

    void OnEnable()
    {
        // This is read on each enable. BackToPool restores the radius on every disable, so this is
        // the radius before stopPursuit enlarged it.
        startRadius = colliderSpider.radius;
        isMoveAllowed = false;
        isActive = false;
        // Starter caches the razor and sprite references that razorBurst, burst and movingSpider
        // use, so those need Starter to have run first.
        Invoke("Starter", 0.5f);
    }

    void Starter()
    {
        transformRazor = Razor.GetComponent<Transform>();
        spriteRendererRazor = Razor.GetComponent<SpriteRenderer>();
        sprite = gameObject.GetComponent<SpriteRenderer>();
        speed = 11f;
        spriteRendererRazor.sprite = null;
        isMoveAllowed = true;
        isActive = true;
        // Pursuit ends 12 s from here, which is 12.5 s after enabling. The detectors coroutine
        // hides its last pair at 9 s, before that point.
        Invoke("stopPursuit", 12f);
        StartCoroutine("detectors");
    }
    /// <summary>
    /// Hides detectorsSprite entries 0-1, 2-3 and 4-5 at 3, 6 and 9 s, so the array needs at least
    /// six entries.
    /// </summary>
    IEnumerator detectors()
    {
        yield return new WaitForSeconds(3f);
        detectorsSprite[0].SetActive(false);
        detectorsSprite[1].SetActive(false);
        yield return new WaitForSeconds(3f);
        detectorsSprite[2].SetActive(false);
        detectorsSprite[3].SetActive(false);
        yield return new WaitForSeconds(3f);
        detectorsSprite[4].SetActive(false);
        detectorsSprite[5].SetActive(false);
    }
    /// <summary>
    /// Loops frames 0 to 14 at 0.02 s each, one cycle every 0.3 s, so image needs at least 15
    /// sprites.
    /// </summary>
    IEnumerator movingSpider()
    {
        movingAudio.Play();
        int i = 0;
        while (true)
        {
                sprite.sprite = image[i];
                i++;
                yield return new WaitForSeconds(0.02f);
                if (i == 15)
                {
                    i = 0;
                }
        }
    }
    /// <summary>
    /// Plays the burst at the platform Update tracks, then passes destruction to that platform's
    /// create_pad_script. Both references stay null until Update has found a platform.
    /// </summary>
    public void destroyPlatform()
    {
        razorBurst(transformPlatform);
        script.destroyPlatform();
    }
    void OnTriggerEnter2D(Collider2D her)
    {
        // isCharging allows one check at a time, so touches during the 0.5 s window are ignored.
        if (her.tag == "touch" && !isCharging)
        {
            isCharging = true;
            // The platform is looked up by tag instead of taken from the collider, so its recorded
            // position is that of the first object tagged "touch".
            GameObject touchObj = GameObject.FindGameObjectWithTag("touch");
            platformTransform = touchObj.GetComponent<Transform>();
            firstPosition = platformTransform.position; 
            Invoke("Discharge", 0.5f);
        }
    }
    void Discharge()
    {
        if (platformTransform != null)
        {
            // Unity's Vector3 equality has only a tiny tolerance, so any real movement of the
            // platform during the 0.5 s spares it.
            if (firstPosition == platformTransform.position)
            {
                destroyPlatform();
                destroyAudio.Play();
            }
        }
        isCharging = false;
    }
    void Update()
    {
        if(isMoveAllowed)
        {
            if(transformPlatform == null)
            {
                platform = GameObject.FindGameObjectWithTag("touch");
                if(platform != null)
                {
                    transformPlatform = platform.GetComponent<Transform>();
                    script = transformPlatform.gameObject.GetComponent<create_pad_script>();
                }
            }

            if ((transformPlatform != null) && (isActive))
            {
                // MoveTowards never overshoots. At speed 11 and a 0.02 s frame the spider moves at
                // most 0.22 units and lands exactly on the platform once closer, which lets the
                // equality checks below fire.
                gameObject.transform.position = Vector2.MoveTowards(gameObject.transform.position, transformPlatform.position, speed * Time.deltaTime);
            }
            // With no platform yet there is nothing to walk to, so the spider waits.
            if (transformPlatform == null) return;
            if((transformPlatform.position == transform.position) && (animationMoving))
            {
                animationMoving = false;
                movingAudio.Stop();
                StopCoroutine("movingSpider");
            }
            if((transformPlatform.position != transform.position) && (!animationMoving))
            {
                animationMoving = true;
                StartCoroutine("movingSpider");
            }
        }
    }
    public void razorBurst(Transform point)
    {
        transformRazor.position = point.position;
        StartCoroutine("burst");
    }
    IEnumerator burst()
    {
        for(int i = 0; i < burstR.Length; i++)
        {
            spriteRendererRazor.sprite = burstR[i];
            yield return new WaitForSeconds(0.01f);
        }
        spriteRendererRazor.sprite = null;
    }
    public void stopPursuit()
    {
        StopAllCoroutines();
        // Grows the collider radius for the 3 seconds before Die returns the spider to the pool;
        // BackToPool restores it.
        colliderSpider.radius = 1f;
        isActive = false;
        isMoveAllowed = false;
        spriteRendererRazor.sprite = null;
        Invoke("Die", 3f);
    }
    void Die()
    {
        BackToPool();
        SpawningPool.ReturnToCache(gameObject);
    }
    void OnDisable()
    {
        BackToPool();
    }
    /// <summary>
    /// Cancels the pending Starter, stopPursuit, Discharge or Die calls, shows all six detectors
    /// again and restores the saved radius, so a reused spider starts from the same state.
    /// </summary>
    void BackToPool()
    {
        StopAllCoroutines();
        CancelInvoke();
        detectorsSprite[0].SetActive(true);
        detectorsSprite[1].SetActive(true);
        detectorsSprite[2].SetActive(true);
        detectorsSprite[3].SetActive(true);
        detectorsSprite[4].SetActive(true);
        detectorsSprite[5].SetActive(true);
        isActive = false;
        isCharging = false;
        isMoveAllowed = false;
        animationMoving = false;
        colliderSpider.radius = startRadius;
        spriteRendererRazor.sprite = null;
    }
}
