/*
 * Runs a pooled bat that wakes when the hero enters its trigger, chases the hero, clamps on below
 * it, pushes it down and registers in the hero's herojump_script. BatWakeUp plays the wake frames,
 * then sets isActive and starts the fly, distance and speed coroutines that FixedUpdate reads.
 * drop_bat retags the bat and lets it fall and spin, and BackToPool returns it to the pool two
 * seconds later. OnEnable and OnDisable reset the tag, flags and pose so a reused bat wakes again
 * on its next contact.
 */
using UnityEngine;
using System.Collections;
using DigitalRuby.Pooling;

public class bat_AI : MonoBehaviour {

    private bool isActive = false;
    private Transform target_to_follow;
    private float distance_to_target;
    private Rigidbody2D hero_physics;
    private bool isHit = false;
    private bool isDropped = false;
    private bool colliderTriggered = false;

    private herojump_script herojmp_scrpt;

    public Sprite[] batWakeSprites;
    public Sprite[] batFlySprites;

    private float rand;

    private SpriteRenderer spriteRenderer;

    public float moveSpeed;
    private float moveSpeedIncrease;

    public float wakeAnimTime;
    public float flyAnimTime;

    public AudioSource batFlight;

    void OnEnable()
    {

        // rand is rerolled on each use and sets the fall speed and spin once the bat is dropped.
        rand = Random.Range(6f, 9f);
        colliderTriggered = false;
        gameObject.tag = "enemy";
        spriteRenderer = GetComponent<SpriteRenderer>();

    }
    void OnDisable()
    {
        gameObject.tag = "enemy";
        // Frame 0 and zero rotation leave a disabled bat asleep and upright for its next enable.
        spriteRenderer.sprite = batWakeSprites[0];
        transform.eulerAngles = new Vector3(0, 0, 0);
        isActive = false;
        isHit = false;
        isDropped = false;
        colliderTriggered = false;
        StopAllCoroutines();
    }

    void FixedUpdate()
    {

        if (isActive && !isDropped)
        {

            // Without Time.deltaTime, moveSpeed is a distance per physics step.
            transform.position = Vector3.MoveTowards(transform.position, target_to_follow.transform.position, moveSpeed);

            // distance_counter refreshes distance_to_target every 0.1 s, so the catch can trigger
            // up to 0.1 s late.
            if (distance_to_target <= 0.5f)
            {

                transform.position = new Vector2(target_to_follow.transform.position.x, target_to_follow.transform.position.y - 0.3f);

                if (!isHit)
                {

                    // This block runs once per catch. The fly animation stops on frame 10, so
                    // batFlySprites needs at least 11 sprites, and Contains keeps batsCurrent free
                    // of duplicates.
                    isHit = true;
                    StopCoroutine("BatFly");

                    hero_physics.AddForce(new Vector2(0, -550));

                    spriteRenderer.sprite = batFlySprites[10];

                    herojmp_scrpt.isWithBat = true;
                    herojmp_scrpt.bat_effect_turn_on();
                    if(!herojmp_scrpt.batsCurrent.Contains(gameObject))
                    {
                        herojmp_scrpt.batsCurrent.Add(gameObject);
                    }
                    
                }

            }

        }

        if (isDropped)
        {

            // For rand 7.5 the fall is 0.125 units per physics step.
            transform.position = new Vector2(transform.position.x, transform.position.y - rand / 60f);
            transform.Rotate(0f, rand / 10f, rand);

        }

    }

    private void BackToPool()
    {

        // CancelInvoke drops any other pending BackToPool before the object returns to the pool.
        spriteRenderer.sprite = batWakeSprites[0];
        transform.eulerAngles = new Vector3(0, 0, 0);
        isActive = false;
        isHit = false;
        isDropped = false;
        colliderTriggered = false;
        CancelInvoke();
        StopAllCoroutines();
        SpawningPool.ReturnToCache(gameObject);

    }

    public void drop_bat()
    {
        // The retag takes effect at once, before the 2 s fall ends. OnEnable and OnDisable set the
        // tag back to "enemy".
        gameObject.tag = "triangle";
        Invoke("BackToPool", 2f);
        isDropped = true;
        try
        {
            batFlight.Stop();
        }
        catch { }
    }
    void OnTriggerEnter2D(Collider2D her)
    {

        if (her.gameObject.tag == "hero" && !isActive && !colliderTriggered)
        {

            colliderTriggered = true;

            target_to_follow = her.GetComponent<Transform>();
            hero_physics = her.GetComponent<Rigidbody2D>();

            herojmp_scrpt = her.GetComponent<herojump_script>();

            StartCoroutine("BatWakeUp");
            try
            {
                batFlight.Play();
            }
            catch { }
        }

    }

    IEnumerator BatWakeUp()
    {

        for (int i = 0; i < batWakeSprites.Length; i++)
        {

            spriteRenderer.sprite = batWakeSprites[i];

            yield return new WaitForSeconds(wakeAnimTime);

        }

        yield return new WaitForSeconds(0.5f);

        isActive = true;

        StartCoroutine("BatFly");
        StartCoroutine("distance_counter");
        StartCoroutine("speed_increase");

    }

    IEnumerator BatFly()
    {

        int j = 0;

        while (true)
        {

            j++;
            if (j >= batFlySprites.Length)
            {
                j = 0;
            }

            spriteRenderer.sprite = batFlySprites[j];

            yield return new WaitForSeconds(flyAnimTime);

        }

    }

    IEnumerator distance_counter()
    {

        while (true)
        {

            distance_to_target = Vector3.Distance(transform.position, target_to_follow.transform.position);

            yield return new WaitForSeconds(0.1f);

        }

    }

    IEnumerator speed_increase()
    {

        while (true)
        {

            moveSpeed += moveSpeedIncrease;

            yield return new WaitForSeconds(0.2f);

        }

    }

}
