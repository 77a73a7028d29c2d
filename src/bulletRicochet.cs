/*
 * A pooled bullet that, shortly after being enabled, moves sideways at speed 20 toward the middle
 * of the screen. It then bounces between x = -4.8 and 4.8, and each bounce sends it diagonally
 * upward at startSpeed. Hitting the hero shoves the hero sideways and calls destroy, which starts
 * BOOM. BOOM plays a sprite burst, resets every flag and returns the object to the SpawningPool
 * cache. A 13 s timer calls destroy if nothing else does, and isActive keeps a hero hit from being
 * handled twice while the burst plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DigitalRuby.Pooling;

public class bulletRicochet : MonoBehaviour
{
	public Rigidbody2D rgBody;
	float positionNOW;
	bool left;
	bool right;
	public float startSpeed;
    bool firstLeaft;
    bool Go;
    bool isActive;

    public AudioSource ricochet;


    private Rigidbody2D R2dHero;
    private GameObject hero;


    public AudioSource audio;

    public SpriteRenderer spritR;
    public Sprite[] burstSprites;
    public Sprite stSprite;


    void OnEnable()
    {
        CancelInvoke();
        rgBody.gravityScale = 0f;
        transform.localScale = new Vector3(1f,1f,1f);
        isActive = false;
        // Placer reads the position after a short delay, so a spawner that sets the position just
        // after taking the object from the pool is seen.
        Invoke("Placer",0.01f);
    }

    void Placer()
    {
        Invoke("destroy", 13f);

        positionNOW = gameObject.transform.position.x;

        // Example: spawned at x = 3, right is set and the bullet moves at -20. At x = -3 or
        // exactly 0, left is set and it moves at +20.
        if (positionNOW > 0)
        {
            right = true;
        }

        else
        {
            left = true;
        }

        if (right == true)
        {
            rgBody.velocity = new Vector2(-20f, 0);
            Go = true;
        }

        if (left == true)
        {
            rgBody.velocity = new Vector2(20f, 0);
            Go = true;
        }

    }

    void Update()
    {
        if (Go)
        {
            if(transform.position.x<-5.4f || transform.position.x > 5.4f)
            {
                transform.position = new Vector3(0, transform.position.y);
            }

            // At x <= -4.8 the new velocity is (startSpeed, startSpeed), so the bullet leaves up
            // and to the right. The branch at 4.8 mirrors this and sends it up and to the left.
            if (gameObject.transform.position.x <= -4.8f)
            {
                ricochet.Play();
                rgBody.velocity = new Vector3(0, 0, 0);
                rgBody.velocity = new Vector2(startSpeed, startSpeed);
            }

            if (gameObject.transform.position.x >= 4.8f)
            {
                ricochet.Play();
                rgBody.velocity = new Vector3(0, 0, 0);
                rgBody.velocity = new Vector2(-startSpeed, startSpeed);
            }
        }

        // Points the transform's forward axis along the current velocity.
        transform.LookAt(transform.position + new Vector3(rgBody.velocity.x, rgBody.velocity.y, 0));

    }

    void OnTriggerEnter2D(Collider2D her)
    {
        if (her.gameObject.tag == "hero" && !isActive)
        {
            hero = her.gameObject;
            R2dHero = her.GetComponent<Rigidbody2D>();
            isActive = true;
            R2dHero.velocity = new Vector2(0, 0);
            // The hero is pushed in the bullet's direction of travel with a random sideways force
            // of 200 to 260 and an upward force of 100.
            R2dHero.AddForce(new Vector2(rgBody.velocity.x>0? Random.Range(200f, 260f) : Random.Range(-260f, -200f), 100f));
            // The rebound is taken from the velocity before destroy zeroes it. For example, an x
            // velocity of 20 gives (-9, -0.5).
            Vector2 rebound = new Vector2(-(rgBody.velocity.x * 0.45f), -0.5f);
            rgBody.gravityScale = 0.4f;
            destroy();
            // Set after destroy, whose burst first stops the bullet.
            rgBody.velocity = rebound;
        }


        if (her.gameObject.tag == "touch" && !isActive)
        {
            // A touch-tagged trigger reverses the horizontal motion and drops any vertical speed.
            rgBody.velocity = new Vector2(-rgBody.velocity.x, 0);
        }
    }


    public void destroy()
    {
        // Clears the pending 13 s timer so that it cannot start BOOM a second time.
        CancelInvoke();
        StartCoroutine("BOOM");
    }


    private IEnumerator BOOM()
    {
        CancelInvoke();

        rgBody.velocity = new Vector2(0, 0);
        gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 1f);

        audio.Play();


         // Each burst frame is shown for 0.1 s, so the burst lasts 0.1 s times the number of
         // frames.
         for(int i = 0; i < burstSprites.Length; i++)
         {
             spritR.sprite = burstSprites[i];
             yield return new WaitForSeconds(0.1f);

         }

        CancelInvoke();

        rgBody.velocity = new Vector2(0, 0);
        rgBody.gravityScale = 0;
        // Both side flags must be cleared because Placer only ever sets them. If both stayed true,
        // the left branch would run last and win.
        left = false;
        right = false;
        firstLeaft = false;
        Go = false;
        isActive = false;
        spritR.sprite = stSprite;
        transform.localScale = new Vector3(1f, 1f, 1f);

        SpawningPool.ReturnToCache(gameObject);

    }


    void OnDisable()
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
        rgBody.gravityScale = 0;
        CancelInvoke();

    }
}
