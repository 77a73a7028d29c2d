/*
 * Controls a bat that wakes when the hero enters its trigger and chases the hero. On reaching the
 * hero it clamps on below, pushes the hero down and registers itself in the hero's
 * herojump_script. BatWakeUp plays the wake frames, then sets isActive and starts the fly,
 * distance and speed coroutines that FixedUpdate reads. After drop_bat, FixedUpdate makes the bat
 * fall and spin, and the object is destroyed two seconds later.
 */
using UnityEngine;
using System.Collections;

public class batAI_Boss : MonoBehaviour {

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

    void Start()
    {

        // rand, between 6 and 9, sets both the fall speed and the spin of a dropped bat.
        rand = Random.Range(6f, 9f);
        colliderTriggered = false;
        spriteRenderer = GetComponent<SpriteRenderer>();

    }

    void FixedUpdate()
    {

        if (isActive && !isDropped)
        {

            // moveSpeed is used without Time.deltaTime, so it is a distance per physics step, not
            // per second.
            transform.position = Vector3.MoveTowards(transform.position, target_to_follow.transform.position, moveSpeed);

            // distance_counter samples distance_to_target every 0.1 s, so this check can trail the
            // real distance by up to that long.
            if (distance_to_target <= 0.5f)
            {

                transform.position = new Vector2(target_to_follow.transform.position.x, target_to_follow.transform.position.y - 0.3f);

                if (!isHit)
                {

                    isHit = true;
                    // isHit lets this run once. The bat then holds fly frame 10, so batFlySprites
                    // needs at least 11 entries.
                    StopCoroutine("BatFly");

                    hero_physics.AddForce(new Vector2(0, -550));

                    spriteRenderer.sprite = batFlySprites[10];

                    herojmp_scrpt.isWithBat = true;
                    herojmp_scrpt.bat_effect_turn_on();
                    if (!herojmp_scrpt.batsCurrent.Contains(gameObject))
                    {
                        herojmp_scrpt.batsCurrent.Add(gameObject);
                    }

                }

            }

        }

        if (isDropped)
        {

            // With rand 7.2 the bat drops 0.12 units each physics step and turns 0.72 degrees
            // about y and 7.2 about z.
            transform.position = new Vector2(transform.position.x, transform.position.y - rand / 60f);
            transform.Rotate(0f, rand / 10f, rand);

            // Each physics step while dropped schedules another call, and the first one to fire
            // destroys the object.
            Invoke("BackToPool", 2f);

        }

    }

    private void BackToPool()
    {

        Destroy(gameObject);

    }

    public void drop_bat()
    {
        isDropped = true;
        try
        {
            batFlight.Stop();
        }
        catch { }
    }

    void OnTriggerEnter2D(Collider2D her)
    {

        // colliderTriggered limits waking to the first hero contact.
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
