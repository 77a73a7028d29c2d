/*
 * Drives a bat enemy that sleeps until the hero enters its trigger, then wakes, chases the hero
 * and explodes next to it. OnTriggerEnter2D starts the BatWakeUp animation, which sets isActive
 * and starts three looping coroutines for flight frames, distance sampling and speed growth.
 * FixedUpdate moves the bat while it is active and starts BOOM once the sampled distance is small
 * enough. BOOM stops those loops, knocks the hero back, plays the explosion frames and hands the
 * object back to SpawningPool. killBATusingLASERKIL runs the same explosion without the
 * knock-back.
 */
using UnityEngine;
using System.Collections;
using DigitalRuby.Pooling;

public class BOOMbatAI : MonoBehaviour {

	private bool isBOOM;

	private bool isActive;

	private Transform target_to_follow;

	private float distance_to_target;

	private Rigidbody2D hero_physics;

	private bool colliderTriggered;

	private herojump_script herojmp_scrpt;

	public Sprite[] batWakeSprites;

	public Sprite[] batFlySprites;

	public Sprite[] BOOMSprites;

	private SpriteRenderer spriteRenderer;

	public float moveSpeed;
	private float moveSpeedIncrease;

	public float wakeAnimTime;

	public float flyAnimTime;

	public GameObject particle;

	public AudioSource batFlight;

	public GameObject explosion;
	private AudioSource batBoom;


	/// <summary>
	/// Runs on each activation and resets the trigger flags, the first wake frame and both effect
	/// objects, so an object taken back from the pool starts asleep again.
	/// </summary>
	void OnEnable()
	{
		spriteRenderer = GetComponent<SpriteRenderer> ();

		spriteRenderer.sprite = batWakeSprites [0];

		GameObject batBurstObj = GameObject.Find("batBurst");
		batBoom = batBurstObj.GetComponent<AudioSource> ();

		particle.SetActive(false);
		explosion.SetActive (false);

		isActive = false;

		colliderTriggered = false;
	}

	void FixedUpdate()
	{

		//слетаем на герочка
		if (isActive && !isBOOM) 
		{
			// Moves moveSpeed units per physics step, not scaled by time, toward a point one unit
			// above the hero.
			transform.position = Vector3.MoveTowards (transform.position, target_to_follow.transform.position + new Vector3(0f, 1f, 0f), moveSpeed);

			// distance_to_target is refreshed only every 0.1 s by distance_counter, so this test
			// uses the latest sample rather than the current distance.
			if (distance_to_target <= 1 && !isBOOM) 
			{
				isBOOM = true;
				StartCoroutine ("BOOM");
			}
		}
	}

	void OnTriggerEnter2D(Collider2D her)
	{
		// isActive and colliderTriggered together let the wake-up start only once until BOOM
		// clears them.
		if (her.gameObject.tag == "hero" && !isActive && !colliderTriggered)
		{
			colliderTriggered = true;

			target_to_follow = her.GetComponent<Transform>();

			hero_physics = her.GetComponent<Rigidbody2D>();

			StartCoroutine ("BatWakeUp");
						// Any exception from Play is swallowed, so the wake-up goes on without the
						// flight sound.
						try
						{
				batFlight.Play();
						}
						catch
						{
						}
		}
	}

	//bat kill him boom
	IEnumerator BOOM()
	{
		batBoom.Play();
		batFlight.Stop();

		// These coroutines were started by name, which is what lets StopCoroutine with the same
		// string stop them.
		StopCoroutine ("BatFly");
		StopCoroutine ("distance_counter");
		StopCoroutine ("speed_increase");

		// The direction points from the bat to the hero, so the hero's velocity is cut to 30% and
		// then pushed away from the bat with a force of 650.
		Vector3 direction = target_to_follow.position - transform.position;

		hero_physics.velocity *= 0.3f;
		hero_physics.AddForce (direction.normalized * 650);


		explosion.SetActive (true);

		// Each explosion frame lasts 0.09 s, so 8 frames take 0.72 s.
		for (int i = 0; i < BOOMSprites.Length; i++) {
			spriteRenderer.sprite = BOOMSprites [i];

			yield return new WaitForSeconds (0.09f);
		}

		explosion.SetActive (false);

		isBOOM = false;
		isActive = false;

		colliderTriggered = false;

		spriteRenderer.sprite = batWakeSprites [1];

		SpawningPool.ReturnToCache (gameObject);
	}

	//bat wake up from sleep
	IEnumerator BatWakeUp()
	{
		for (int i = 0; i < batWakeSprites.Length; i++) {

			spriteRenderer.sprite = batWakeSprites [i];

			yield return new WaitForSeconds (wakeAnimTime);
		}
		yield return new WaitForSeconds (.5f);
		isActive = true;
		StartCoroutine ("BatFly");
        StartCoroutine("distance_counter");
		StartCoroutine ("speed_increase");
	}

	//bat fly to hero
	IEnumerator BatFly()
	{
		int anim = 0;
		int anim2 = 0;
		bool cacheForParticle = false;
		while (true) 
		{
			// anim is incremented before use, so the first flight frame shown is index 1 whenever
			// there is more than one frame.
			anim++;
			anim2++;

			if (anim >= batFlySprites.Length)
				anim = 0;
			spriteRenderer.sprite = batFlySprites [anim];

			// anim2 reaches 4 on every fourth tick, which toggles the particle; with flyAnimTime
			// 0.1 it switches on or off every 0.4 s.
			if (anim2 > 3) 
			{
				anim2 = 0;

				cacheForParticle = !cacheForParticle;
				particle.SetActive (cacheForParticle);
			}
			
			yield return new WaitForSeconds (flyAnimTime);
		}
	}

	//for control distance to hero
	IEnumerator distance_counter()
	{
		while (true) 
		{
			distance_to_target = Vector3.Distance (transform.position,  target_to_follow.transform.position);

			yield return new WaitForSeconds (0.1f);
		}
	}

	IEnumerator speed_increase()
	{
		while (true) 
		{
			// The chase speeds up by moveSpeedIncrease every 0.2 s for as long as the bat flies.
			moveSpeed += moveSpeedIncrease;

			yield return new WaitForSeconds (0.2f);
		}
	}

    /// <summary>
    /// Ends like BOOM but without knocking the hero back, and it also stops BatWakeUp.
    /// colliderTriggered and isBOOM stay true during the animation, so neither the trigger nor
    /// FixedUpdate can start another sequence.
    /// </summary>
    private IEnumerator killBATusingLASERKIL()
    {
        StopCoroutine("BatFly");
        StopCoroutine("distance_counter");
        StopCoroutine("speed_increase");
        StopCoroutine("BatWakeUp");
        
        batFlight.Stop();

        colliderTriggered = true;

        isBOOM = true;

        batBoom.Play();

        explosion.SetActive(true);

        for (int i = 0; i < BOOMSprites.Length; i++)
        {
            spriteRenderer.sprite = BOOMSprites[i];

            yield return new WaitForSeconds(0.09f);
        }

        explosion.SetActive(false);

        isBOOM = false;
        isActive = false;

        colliderTriggered = false;

        spriteRenderer.sprite = batWakeSprites[1];

        SpawningPool.ReturnToCache(gameObject);
    }
}
