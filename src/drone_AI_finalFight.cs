/*
 * Runs a final-fight drone placed in the scene. Start looks up the object named Hero and zeroes
 * state once. activateDroneDetector, which activateDroneFF calls, begins the cycle: climb with the
 * hero, fill three lights over 2.7 s, then ram. Each hero hit during a ram restarts the cycle, and
 * on the third Update calls dieDrone. That drops and spins the drone, spreads a dust trigger that
 * calls heroInCloud once, and destroys the drone after 4 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class drone_AI_finalFight : MonoBehaviour {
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
    /// While isActive is true, hero hits are ignored; only the end of a ram clears it.
    /// </summary>
    bool isActive = true;
    bool isWall;

    public GameObject dustPS;
    bool isDust;
    herojump_script scriptHeroJ;
    public CircleCollider2D collider;
    void Start()
    {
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
        // The hover x is read 0.01 s after Start, from wherever the drone stands at that moment.
        Invoke("Placer", 0.01f);
    }

    void Placer()
    {
        startPositionDroneX = droneTransform.position.x;
    }

    void Update()
    {
        // rotateDrone is set by dieDrone, so a dead drone dies only once.
        if (count >= 3 && !rotateDrone) 
        { 
            dieDrone();
            StopCoroutine("flyDrone");
        }
        if (rotateDrone)
        {
            transform.Rotate(0, rand / 10, rand);
        }
    }

    public void activateDroneDetector()
    {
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
            // Moves only on steps where the hero has climbed above the recorded height, toward 3
            // units above the hero at the hover x, at up to 10 units per second.
            if (targetTransform.position.y > height)
            {
                droneTransform.position = Vector2.MoveTowards(droneTransform.position, new Vector2(startPositionDroneX, targetTransform.position.y + 3), 10 * Time.deltaTime);
                height = targetTransform.position.y;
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
        // The third light fills at 2 s. 0.7 s later following stops and one force of speedRam is
        // applied toward the hero's position at that moment.
        yield return new WaitForSeconds(0.7f);
        StopCoroutine("flyDrone");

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
            // The hero is stopped and then pushed with force 650 along the drone's pre-hit
            // direction, while the drone rebounds at a tenth of its speed.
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
        if (her.tag == "slide" && !isWall)
        {
            isWall = true;
            droneRigdbody.velocity = droneRigdbody.velocity * -0.1f;
            activateDroneDetector();
        }
        // Only dieDrone sets isDust, so this fires once, on the first hero contact after death.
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
        // Setting isActive and stopping both coroutines means no later ram or hit can follow
        // death.
        isActive = true;
        rotateDrone = true;
        StopCoroutine("detectorsTimerAndHit");
        StopCoroutine("flyDrone");
        droneFlyAudio.Stop();
        Destroy(gameObject, 4f);
    }
}
