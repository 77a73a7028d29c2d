/*
 * Drives a 2D hero that bounces upward: trigger contacts tagged "touch", "platform", "slide" and
 * "wall" reset or bend its Rigidbody2D velocity, and the highest touch point reached is written to
 * global_value.height. Start derives the base jump forces from global strength and agility, picks
 * the current character's sprite sets and plays a landing sequence while the canvas is hidden.
 * Each Update rescales the live forces from the frozen and boss-fight flags and counts down the
 * timers that freeze_hero and heroInCloud extend, blinking their UI images near expiry. Jump also
 * releases any bats attached through batsCurrent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Expects a Rigidbody2D and SpriteRenderer on the same object and a scene object named "Canvas".
/// </summary>
public class herojump_script : MonoBehaviour
{
    public GameObject freezeEffectChild;
    public GameObject batEffectChild;
    [HideInInspector]
    public bool isFrozen;
    [HideInInspector]
    public bool isWithBat;
    /// <summary>
    /// Each entry should carry bat_AI or batAI_Boss; Jump drops them all and empties the list.
    /// </summary>
    public List<GameObject> batsCurrent;

    /// <summary>
    /// Recomputed from startingJumpPower in every Update, so it stays zero until the first frame
    /// has run.
    /// </summary>
    private float jumpPower;
    private float jumpSidePower;
    public bool inTouch;
    public Collider2D touchCollider;
    public GameObject touchGmObj;
    public GameObject jumpButton;
    private Canvas canvas;
    /// <summary>
    /// Latch so only the first matching slowdown is applied; if frozen and boss fight begin in the
    /// same frame, the 0.8 freeze scaling wins, and once latched the other branch is skipped until
    /// both flags clear.
    /// </summary>
    private bool isJumpPowerChanged;

    public float startingJumpPower;
    public float startingJumpSidePower;

    private Rigidbody2D rgBody;
    private Vector2 jumpPos;

    Ray2D ray2D;
    RaycastHit2D rayCastHit2D;

    public Sprite[] hero1Side;
    public Sprite[] hero1Fall;
    public Sprite[] hero2Side;
    public Sprite[] hero2Fall;
    public Sprite[] hero3Side;
    public Sprite[] hero3Fall;
    public Sprite[] heroJumpFallSprites;
    public Sprite[] currentSprites;
    private SpriteRenderer sprtRender;
    bool stopAnim;
    bool isBossFightActive;

    public menu_in_game menu;

    Transform myTransform;

    public GameObject dustGameObject;

    public AudioSource jump, fallBodyAudio, dropBody;

    public Button laserKill, laserKillAreaButton;
    /// <summary>
    /// True means the death menu may be shown; entering the MainCamera trigger clears it and
    /// leaving re-arms it, so the menu opens once per entry.
    /// </summary>
    bool isDead = true;

    //Freeze effect
    float freezeTime;
    bool isFreezeEffect;
    public Image coldEffectIMG;

    //Weakness effect 
    float cloudEffectTime;
    bool isCloudEffect;
    public Image weaknessEffectIMG;
    public ParticleSystem ps;
    ParticleSystem.EmissionModule freezeEffectParticle;
    public Image weaknesEffectImg;
    public Sprite laserKillImg;
    public Sprite oldLaserKillImg;
    float timeWeaknesImgCooldown;
    float cloudEffectTimeTemp;
    public Text countCharges;
    // Start is called before the first frame update

    private void Start()
    {
        freezeEffectParticle = ps.emission;
        rgBody = GetComponent<Rigidbody2D>();
        sprtRender = GetComponent<SpriteRenderer>();
        jumpPos = new Vector2(0, global_value.starting_position);
        global_value.height = global_value.starting_position;
        myTransform = transform;
        canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        // Example: strength 11 gives 514 + 199.98 = 713.98; agility 11 gives 300 - 99.99 = 200.01
        // side spread.
        startingJumpPower = 514 + 18.18f * global_value.strength;
        startingJumpSidePower = 300 - 9.09f * global_value.agility;
        // Unmodified side power kept so heroInCloud can double it and Update can restore it
        // without compounding.
        jumpSidePowerStartValue = startingJumpSidePower;
        SelectSprites();
        // Spawns 20 units above the start with a downward velocity and a small random drift, which
        // StartingFall then waits on.
        myTransform.position = new Vector3(0, global_value.starting_position + 20);
        rgBody.velocity = new Vector2(Random.Range(-1f, 1f), -10);
        global_value.height = global_value.starting_position;
        StartCoroutine("StartingFall");

        // Convert.ToInt32 rounds to nearest: strength 1 gives 1/0.33 = 3.03, rounded to 3, so 0.21
        // s is subtracted from every freeze.
        bonusDecreaseTimeFrezeEfect += System.Convert.ToInt32(global_value.strength / 0.33f) * 0.07f;
        bonusDecreaseTimeCloudEffect += System.Convert.ToInt32(global_value.agility / 0.33f) * 0.07f;
    }

    /// <summary>
    /// Shows the first fall frame, polls every physics step until vertical speed rises above -1,
    /// then plays the remaining frames 0.1 s apart, re-enables the canvas and hides the dust 3 s
    /// later.
    /// </summary>
    IEnumerator StartingFall()
    {
        dropBody.Play();
        canvas.enabled = false;
        sprtRender.sprite = heroJumpFallSprites[0];
        while (true)
        {
            if (rgBody.velocity.y > -1)
                break;
            yield return new WaitForFixedUpdate();
        }
        dustGameObject.SetActive(true);
        dropBody.Stop();
        fallBodyAudio.Play();
        for (int i = 1; i < heroJumpFallSprites.Length; i++)
        {
            sprtRender.sprite = heroJumpFallSprites[i];
            yield return new WaitForSeconds(0.1f);
        }
        canvas.enabled = true;
        yield return new WaitForSeconds(3f);
        dustGameObject.SetActive(false);
    }

    /// <summary>
    /// Any character value other than 1 to 3 leaves the inspector-assigned arrays in place.
    /// </summary>
    void SelectSprites()
    {
        switch (global_value.currentCharacter)
        {
            case 1:
                currentSprites = hero1Side;
                heroJumpFallSprites = hero1Fall;
                break;
            case 2:
                currentSprites = hero2Side;
                heroJumpFallSprites = hero2Fall;
                break;
            case 3:
                currentSprites = hero3Side;
                heroJumpFallSprites = hero3Fall;
                break;
        }
    }
    // Update is called once per frame

    private void Update()
    {
        if (isFrozen && !isJumpPowerChanged)
        {
            isJumpPowerChanged = true;
            jumpPower = startingJumpPower * 0.8f;
            jumpSidePower = startingJumpSidePower * 0.8f;
        }
        if (isBossFightActive && !isJumpPowerChanged)
        {
            jumpPower = startingJumpPower * 0.7f;
            jumpSidePower = startingJumpSidePower * 0.8f;
            isJumpPowerChanged = true;
        }
        // Only when neither slowdown is active are the full forces restored and the latch
        // released.
        if (!isFrozen && !isBossFightActive)
        {
            isJumpPowerChanged = false;
            jumpPower = startingJumpPower;
            jumpSidePower = startingJumpSidePower;
        }
        // Later checks override earlier ones in the same frame, so the image state follows the
        // lowest threshold passed: on above 3.4 s, then off, on, off, on, off and on in 0.4 s
        // steps, and off below 1 s, where particle emission also stops.
        if (isFreezeEffect)
        {
            freezeTime -= Time.deltaTime;
            // freeze_hero adds to whatever remains, so a second freeze while one is active extends
            // it.
            if (freezeTime < 0)
            {
                isFrozen = false;
                isFreezeEffect = false;
                freezeEffectChild.SetActive(false);
                coldEffectIMG.enabled = false;
            }

            if (freezeTime < 3.4f)
            {
                coldEffectIMG.enabled = false;
            }
            if (freezeTime < 3f)
            {
                coldEffectIMG.enabled = true;
            }

            if (freezeTime < 2.6f)
            {
                coldEffectIMG.enabled = false;
            }
            if (freezeTime < 2.2f)
            {
                coldEffectIMG.enabled = true;
            }

            if (freezeTime < 1.8f)
            {
                coldEffectIMG.enabled = false;
            }
            if (freezeTime < 1.4f)
            {
                coldEffectIMG.enabled = true;
            }

            if (freezeTime < 1f)
            {
                coldEffectIMG.enabled = false;
                freezeEffectParticle.rate = 0;
            }
        }

        if (isCloudEffect)
        {
            cloudEffectTime -= Time.deltaTime;
            // On expiry the doubled side power is undone and both laser buttons become usable
            // again.
            if (cloudEffectTime < 0)
            {
                startingJumpSidePower = jumpSidePowerStartValue;
                laserKill.interactable = true;
                laserKillAreaButton.interactable = true;
                weaknessEffectIMG.enabled = false;
                isCloudEffect = false;
            }

            if (cloudEffectTime < 3.4f)
            {
                weaknessEffectIMG.enabled = false;
            }
            if (cloudEffectTime < 3f)
            {
                weaknessEffectIMG.enabled = true;
            }

            if (cloudEffectTime < 2.6f)
            {
                weaknessEffectIMG.enabled = false;
            }
            if (cloudEffectTime < 2.2f)
            {
                weaknessEffectIMG.enabled = true;
            }

            if (cloudEffectTime < 1.8f)
            {
                weaknessEffectIMG.enabled = false;
            }
            if (cloudEffectTime < 1.4f)
            {
                weaknessEffectIMG.enabled = true;
            }

            if (cloudEffectTime < 1f)
            {
                weaknessEffectIMG.enabled = false;
            }

            // While charges remain, the first half of the snapshot duration drains the fill from 1
            // to 0; example: snapshot 4 s, 1 s elapsed gives 1 - 1/2 = 0.5. countCharges text must
            // parse as an integer.
            if (timeWeaknesImgCooldown < cloudEffectTimeTemp / 2f && System.Convert.ToInt32(countCharges.text) > 0)
            {
                timeWeaknesImgCooldown += Time.deltaTime;
                weaknesEffectImg.fillAmount = 1 - timeWeaknesImgCooldown / (cloudEffectTimeTemp / 2f);
            }
            // Second half swaps the sprite and refills; example: snapshot 4 s, cooldown 3 s, about
            // 1 s left gives 3/4 - 1/10 = 0.65.
            if (timeWeaknesImgCooldown > cloudEffectTimeTemp / 2f && timeWeaknesImgCooldown < cloudEffectTimeTemp && System.Convert.ToInt32(countCharges.text) > 0)
            {
                weaknesEffectImg.sprite = oldLaserKillImg;
                timeWeaknesImgCooldown += Time.deltaTime;
                weaknesEffectImg.fillAmount = timeWeaknesImgCooldown / cloudEffectTimeTemp - cloudEffectTime / 10;
            }
        }
    }

    public void Jump()
    {
        float sideForce;
        // Pushes away from the touch point: a hero 0.2 units right of the collider gets +30 on top
        // of the random spread.
        var directionalForce = 150f * (gameObject.transform.position.x - touchCollider.transform.position.x);
        sideForce = Random.Range(-jumpSidePower, jumpSidePower) + directionalForce;

        // Zeroing velocity first makes each jump's impulse independent of the fall speed before
        // contact.
        rgBody.velocity = new Vector2(0,0);
        rgBody.AddForce(new Vector2(sideForce, Random.Range(0.9f * jumpPower, 1.1f * jumpPower)));
        jump_anim_starter(sideForce);
        // Height is recorded only when a higher touch point is reached, and never during a boss
        // fight.
        if (touchCollider.transform.position.y > jumpPos.y && !isBossFightActive)
        {
            jumpPos = touchCollider.transform.position;
            global_value.height = jumpPos.y;
        }
        if (isWithBat)
        {
            foreach (GameObject bat in batsCurrent)
            {
                // Entries without bat_AI are treated as boss bats.
                bat_AI currentBat = bat.GetComponent<bat_AI>();
                if (currentBat != null)
                {
                    currentBat.drop_bat();
                }
                else
                {
                    batAI_Boss bossBat = bat.GetComponent<batAI_Boss>();
                    bossBat.drop_bat();
                }
            }
            isWithBat = false;
            batsCurrent.Clear();
            bat_effect_turn_off();
        }
    }

    private void OnTriggerEnter2D(Collider2D her)
    {
        if (her.tag == "touch")
        {
            inTouch = true;
            jump.Play();
            Jump();
        }
        if (her.tag == "platform")
        {

            // Rescue bounce toward x = 0 only for platforms more than 1.33 below the camera's
            // bottom edge; example: camera y 10, size 5 gives a threshold of 3.67.
            if (her.gameObject.transform.position.y < Camera.main.gameObject.transform.position.y - Camera.main.orthographicSize - 1.33f)
            {
                jump.Play();
                jump_anim_starter(0);
                rgBody.velocity = new Vector2(0, 0);
                rgBody.AddForce(new Vector2(myTransform.position.x > 0 ? -50 : 50, 500));
            }
        }
        if (her.tag == "slide")
        {
            rgBody.velocity = new Vector2(0, 0);
            // Pushes the hero toward x = 0 with only a small lift.
            rgBody.AddForce(new Vector2(myTransform.position.x > 0 ? -300 : 300, 30));
        }

        if (her.tag == "wall")
        {
            // Mirrors horizontal speed and keeps vertical speed.
            rgBody.velocity = new Vector2(rgBody.velocity.x*-1, rgBody.velocity.y);
        }
        if (her.tag == "MainCamera" && isDead)
        {
            isDead = false;
            show_death_menu();
        }
    }
    float jumpSidePowerStartValue;
    public void OnTriggerExit2D(Collider2D her)
    {
        if (her.tag == "MainCamera") isDead = true;
        if (her.tag == "touch")
        {
            inTouch = false;
            timeOnTouch = 0;
        }
    }
    float timeOnTouch;
    /// <summary>
    /// Runs per physics step; wall contact nudges speed 0.1 toward x = 0 so the hero does not
    /// cling.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "wall")
        {
            rgBody.velocity += new Vector2( myTransform.position.x > 0 ? -0.1f : 0.1f,0);
        }
        if (collision.tag == "touch")
        {
            // Holding a touch contact for more than 0.5 s triggers another jump; leaving the
            // trigger resets the counter.
            timeOnTouch += Time.fixedDeltaTime;
            if (timeOnTouch > 0.5f)
            {
                Jump();
                timeOnTouch = 0;
            }
        }
    }
    /// <summary>
    /// Starts play from the button: jumps once, hides the button and enables the touch object.
    /// </summary>
    public void JumpFromButton()
    {
        Jump();
        jumpButton.SetActive(false);
        touchGmObj.SetActive(true);
    }
    void show_death_menu()
    {
        menu.show_death_menu();
    }

    private void jump_anim_starter(float direction)
    {
        // A positive side force flips the sprite; zero or negative leaves it unflipped.
        if (direction > 0) sprtRender.flipX = true;
        else sprtRender.flipX = false;
        // Stopping by name before restarting makes every jump replay from frame 0 rather than
        // stacking animations.
        StopCoroutine("jump_animation");
        StartCoroutine("jump_animation");
    }

    /// <summary>
    /// Advances a frame every 0.04 s, then holds the last frame until restarted.
    /// </summary>
    private IEnumerator jump_animation()
    {
        int j = 0;
        while (true)
        {
            if (j >= currentSprites.Length) j = currentSprites.Length-1;                
            sprtRender.sprite = currentSprites[j];
            yield return new WaitForSeconds(0.04f);
            j++;
        }
    }

    public void bat_effect_turn_on()
    {
        batEffectChild.SetActive(true);
    }
    void bat_effect_turn_off()
    {
        batEffectChild.SetActive(false);
    }


    float bonusDecreaseTimeFrezeEfect;
    float bonusDecreaseTimeCloudEffect;
    public void freeze_hero(float duration)
    {
        coldEffectIMG.enabled = true;
        // Subtracts the strength bonus from each freeze; a duration below the bonus shortens the
        // remaining time.
        freezeTime += duration - bonusDecreaseTimeFrezeEfect;
        isFreezeEffect = true;
        isFrozen = true;
        freezeEffectChild.SetActive(true);
        freezeEffectParticle.rate = 70;
    }
    /// <summary>
    /// Read by Update for the 0.7 jump scaling and by Jump to skip height recording.
    /// </summary>
    public void Boss_Fight_Begin()
    {
        isBossFightActive = true;
    }
    public void Boss_Fight_End()
    {
        isBossFightActive = false;
    }
    public void heroInCloud(float f)
    {
        // Doubling from the stored base means repeated clouds never stack the side power.
        startingJumpSidePower = 2 * jumpSidePowerStartValue;
        weaknessEffectIMG.enabled = true;
        laserKill.interactable = false;
        laserKillAreaButton.interactable = false;
        isCloudEffect = true;
        cloudEffectTime += f - bonusDecreaseTimeCloudEffect;

        weaknesEffectImg.sprite = laserKillImg;
        timeWeaknesImgCooldown = 0;
        // Snapshot of the total remaining time that the cooldown fill in Update measures against.
        cloudEffectTimeTemp = cloudEffectTime;
    }

}
