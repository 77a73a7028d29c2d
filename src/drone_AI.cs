/*
 * Controls a pooled drone. activateDroneDetector starts a cycle: the drone climbs with the hero,
 * three detector lights fill over 2.7 s, then a single force rams it toward the hero. A hero hit
 * during the ram knocks the hero back and restarts the cycle, and so does hitting a wall or slide.
 * On the third hero hit Update calls dieDrone, which drops and spins the drone, spreads a dust
 * trigger and returns it to the pool 4 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DigitalRuby.Pooling;

public class drone_AI : MonoBehaviour
{
    float count;
    public Sprite detectorFull;
    public Sprite detectorEmpty;
    public SpriteRenderer[] levelDetectors;

    public AudioSource droneFlyAudio;

    Transform targetTransform;
    Transform droneTransform;
    GameObject hero;

    public float speedRam;

    Rigidbody2D droneRigdbody;
    Rigidbody2D heroRigidbody;

    float startPositionDroneX;
    float rand;
    float height;
    bool rotateDrone;
    /// <summary>
    /// True outside the ram phase; hero contacts count as hits only while it is false.
    /// </summary>
    bool isActive = true;
    bool isWall;

    public GameObject dustPS;
    bool isDust;
    herojump_script scriptHeroJ;
    public CircleCollider2D collider;
    bool onEnabled;

    void OnEnable()
    {
        // onEnabled limits setup to once per pooled use, and BackToPool and OnDisable clear it.
        // The hero is looked up by the object name Hero.
        if (!onEnabled)
        {
            onEnabled = true;
            hero = GameObject.Find("Hero");
            scriptHeroJ = hero.GetComponent<herojump_script>();
            targetTransform = hero.GetComponent<Transform>();
            heroRigidbody = hero.GetComponent<Rigidbody2D>();
            droneTransform = gameObject.GetComponent<Transform>();
            droneRigdbody = gameObject.GetComponent<Rigidbody2D>();
            rand = Random.Range(3f, 6f);
            StopAllCoroutines();
            CancelInvoke();
            count = 0;
            height = 0;
            isActive = true;
            rotateDrone = false;
            transform.eulerAngles = new Vector3(0, 0, 0);
            droneRigdbody.gravityScale = 0;
            Invoke("Placer", 0.01f);
        }
    }

    void Placer()
    {
        startPositionDroneX = droneTransform.position.x;
    }

    void Update()
    {
        // Checked every frame; rotateDrone is set by dieDrone, so a dead drone dies only once.
        if (count >= 3 && !rotateDrone)
        {
            dieDrone();
            StopCoroutine("flyDrone");
        }
        if (rotateDrone)
        {
            // rand is between 3 and 6; each frame the drone turns rand degrees about z and a tenth
            // of that about y.
            transform.Rotate(0, rand / 10, rand);
        }
    }

    public void activateDroneDetector()
    {
        // Zeroing height lets flyDrone move on its next step. Restarting both coroutines makes
        // each call begin a fresh 2.7 s countdown with only the first light lit.
        height = 0;
        levelDetectors[0].sprite = detectorFull;
        levelDetectors[1].sprite = detectorEmpty;
        levelDetectors[2].sprite = detectorEmpty;
        droneFlyAudio.Play();
        StopCoroutine("detectorsTimerAndHit");
        StopCoroutine("flyDrone");
        StartCoroutine("flyDrone");
        StartCoroutine("detectorsTimerAndHit");
    }

    IEnumerator flyDrone()
    {
        while (true)
        {
            if (targetTransform != null)
            {
                // Moves only when the hero is above the last recorded height, heading for 3 units
                // above the hero at the saved x. A hero who stops climbing leaves the drone
                // hovering.
                if (targetTransform.position.y > height)
                {
                    droneTransform.position = Vector2.MoveTowards(droneTransform.position, new Vector2(startPositionDroneX, targetTransform.position.y + 3), 10 * Time.deltaTime);
                    height = targetTransform.position.y;
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
    }

    IEnumerator detectorsTimerAndHit()
    {
        yield return new WaitForSeconds(1f);
        levelDetectors[1].sprite = detectorFull;
        yield return new WaitForSeconds(1f);
        levelDetectors[2].sprite = detectorFull;
        yield return new WaitForSeconds(0.7f);
        StopCoroutine("flyDrone");

        // The ram aims at where the hero is at 2.7 s. isActive and isWall are then cleared, so
        // hits and wall contacts count only from this point on.
        Vector3 direction = targetTransform.position - droneTransform.position;
        droneRigdbody.AddForce(direction.normalized * speedRam);
        isActive = false;
        isWall = false;
    }

    void OnTriggerEnter2D(Collider2D her)
    {

        if (her.tag == "hero" && !isActive)
        {
            isActive = true;
            count++;
            // The pre-hit velocity is kept so that the hero, stopped first, is pushed with force
            // 650 along the drone's travel direction while the drone rebounds at a tenth of its
            // speed.
            Vector2 velocityVector = droneRigdbody.velocity;
            droneRigdbody.velocity = droneRigdbody.velocity * -0.1f;
            heroRigidbody.velocity = new Vector2(0, 0);
            heroRigidbody.AddForce(velocityVector.normalized * 650);
            activateDroneDetector();
        }
        if (her.tag == "wall" && !isWall)
        {
            isWall = true;
            droneRigdbody.velocity = droneRigdbody.velocity * -0.1f;
            activateDroneDetector();
        }
        // Walls and slides share isWall, so only the first contact with either during a ram
        // restarts the cycle.
        if (her.tag == "slide" && !isWall)
        {
            isWall = true;
            droneRigdbody.velocity = droneRigdbody.velocity * -0.1f;
            activateDroneDetector();
        }
        // Reached only after dieDrone: the first hero contact with the dust applies heroInCloud(7)
        // once.
        if (her.tag == "hero" && isDust)
        {
            isDust = false;
            scriptHeroJ.heroInCloud(7f);
        }
    }
    public void dieDrone()
    {
        collider.radius = 2;
        dustPS.SetActive(true);
        isDust = true;
        droneRigdbody.gravityScale = 1;
        isActive = true;
        rotateDrone = true;
        StopCoroutine("detectorsTimerAndHit");
        StopCoroutine("flyDrone");
        droneFlyAudio.Stop();
        Invoke("BackToPool", 4f);
    }

    void BackToPool()
    {
        // Repeats the OnDisable reset before returning to the pool, so the next OnEnable starts
        // from zero hits, no dust and the normal radius.
        StopAllCoroutines();
        dustPS.SetActive(false);
        collider.radius = 0.6f;
        isDust = false;
        CancelInvoke();
        count = 0;
        height = 0;
        isActive = true;
        rotateDrone = false;
        transform.eulerAngles = new Vector3(0, 0, 0);
        droneRigdbody.velocity = new Vector2(0, 0);
        droneRigdbody.gravityScale = 0;
        onEnabled = false;
        SpawningPool.ReturnToCache(gameObject);
    }
    void OnDisable()
    {
        StopAllCoroutines();
        dustPS.SetActive(false);
        collider.radius = 0.6f;
        isDust = false;
        CancelInvoke();
        count = 0;
        height = 0;
        isActive = true;
        rotateDrone = false;
        transform.eulerAngles = new Vector3(0, 0, 0);
        droneRigdbody.velocity = new Vector2(0, 0);
        droneRigdbody.gravityScale = 0;
        onEnabled = false;
    }
}
