/*
 * A pooled collectible. A tenth of a second after being enabled, it moves to a random x between -4
 * and 3. From 0.5 s on, it follows a looping LeanTween spline and animates its sprite. The first
 * collector-tagged trigger adds 100 to 124 gold to the saved total, the run's tally and the
 * on-screen counter, and switches the animation to the collected frames. SelfDestroy returns the
 * object to the pool once the hero is more than 20 units above it, and OnDisable resets the same
 * state for any other exit.
 */
using System.Collections;
using UnityEngine;
using DigitalRuby.Pooling;

public class firefly_AI : MonoBehaviour
{

    private int image_index_min;
    private int index;
    /// <summary>
    /// With max 4, the idle animation cycles frames 0 to 3. After collection, the bounds move to 5
    /// and 9, so frames 5 to 8 are cycled and sprites needs at least nine entries.
    /// </summary>
    private int image_index_max = 4;
    private bool is_clicked;

    private SpriteRenderer sprite_render;
    public Sprite[] sprites;

    public GameObject child_gold_collect;

    private Transform hero;
    private Transform my_transform;

    private text_coins_script coins_txt;

    public AudioSource audio;

    void OnEnable()
    {
        CancelInvoke();
        child_gold_collect.SetActive(false);
        Invoke("Placer", 0.1f);

    }


   private void Placer()
   {

        hero = GameObject.FindWithTag("hero").GetComponent<Transform>();
        my_transform = this.GetComponent<Transform>();
        coins_txt = GameObject.Find("Text_Coins").GetComponent<text_coins_script>();

        transform.position = new Vector3(Random.Range(-4f, 3f), my_transform.position.y);

        sprite_render = this.GetComponent<SpriteRenderer>();
        image_index_min = 0;
        image_index_max = 4;

        Invoke("Lean",0.5f);
    

    }

    void Lean()
    {

        float x = Random.Range(-1f, 1f);
        float y = this.transform.position.y;

        // The points are offsets from a random x in [-1, 1] and the firefly's current y, so the
        // path stays near the middle of the screen.
        Vector3[] vectors = new Vector3[]{new Vector3(x, y+0.5f,0f),
                                            new Vector3(x, y,0f),
                                            new Vector3(x, y+0.5f,0f),

                                            new Vector3(x+4, y+0.2f,0f),
                                            new Vector3(x+2, y-0.6f,0f),
                                            new Vector3(x-2, y+0.3f,0f),
                                            new Vector3(x-3.1f, y-0.6f,0f),


                                            new Vector3(x, y, 0f),
                                            new Vector3(x-0, y+0.5f, 0f),
        };

        // A loopCount of -1 keeps the 6 s path repeating until LeanTween.cancel runs in
        // SelfDestroy or OnDisable.
        LeanTween.moveSpline(gameObject, vectors, 6f).setLoopClamp().loopCount = -1;

        StartCoroutine("animator");
        StartCoroutine("SelfDestroy");
    }

    void OnTriggerEnter2D(Collider2D her)
    {
        if (her.gameObject.tag == "collector" && !is_clicked)
        {

            is_clicked = true;

            // The integer form of Random.Range excludes the upper bound, so the gain is 100 to
            // 124.
            int addGold = Random.Range(100, 125);
            PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + addGold);
            global_value.collected_treasure += addGold;

            GameObject coinsEff = GameObject.Find("CoinsEffect");
            coinsEff.GetComponent<coinsEffect>().effect();

            coins_txt.add_gold(addGold);

            image_index_max += 5;
            image_index_min += 5;

            // Setting index to 5 moves the animator into the collected range at once. The next
            // frame shown is 6, and the animation then wraps back to 5 after frame 8.
            index = 5;


            child_gold_collect.SetActive(true);

            try
            {
                audio.Play();
            }
            catch { }

        }
    }

    IEnumerator animator()
    {
        while (true)
        {

            index++;

            // Example in the idle range: index 3 becomes 4, which reaches the max, so it wraps to
            // 0.
            if(index>=image_index_max)
            {
                index = image_index_min;
            }

            sprite_render.sprite = sprites[index];
            yield return new WaitForSeconds(0.066f);
        }
    }

    IEnumerator SelfDestroy()
    {
        while(true)
        {
            // The check runs once per second, so the object is recycled within about a second of
            // the hero climbing 20 units above it.
            if(hero.position.y - my_transform.position.y > 20f)
            {
                CancelInvoke();
                LeanTween.cancel(gameObject);
                is_clicked = false;
                child_gold_collect.SetActive(false);
                image_index_max = 4;
                image_index_min = 0;

                SpawningPool.ReturnToCache(gameObject);
                yield break;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    void OnDisable()
   {
        CancelInvoke();
        StopAllCoroutines();
        is_clicked = false;
        LeanTween.cancel(gameObject);
        image_index_min = 0;
        image_index_max = 4;
        child_gold_collect.SetActive(false);
    }
}
