/*
 * Flies a pooled bird along a looping spline above its spawn height and pays out gold once when a
 * "collector" collider touches it. OnEnable resets state, and 0.1 s later Placer moves the bird
 * and starts the path, the wing animation and the distance check. SelfDestroy returns it to the
 * pool after the hero climbs far enough past it.
 */
using UnityEngine;
using System.Collections;
using DigitalRuby.Pooling;

public class birdAI : MonoBehaviour
{
    public SpriteRenderer myRenderer;
    public Sprite[] Sprites;
    public GameObject childGoldCollect;
    private Vector3[] path;
    private float y;
    private Transform myTransform;
    private Transform heroTransform;
    private bool is_clicked;
    public AudioSource audio;
    private text_coins_script coins_txt;

    void OnEnable()
    {
        LeanTween.cancel(gameObject);
        is_clicked = false;
        myTransform = transform;
        heroTransform = GameObject.FindGameObjectWithTag("hero").transform;
        childGoldCollect.SetActive(false);
        StopAllCoroutines();
        // Placer reads the y position 0.1 s after enable, not at enable time.
        Invoke("Placer", 0.1f);
    }

    void Placer()//Распоожение в начале
    {
        // A bird spawned at y 5 starts at (21, 15), and LeanStart then builds its path around
        // heights 18 and 19.
        y = transform.position.y + 10;
        transform.position = new Vector3(21, y, 0);
        LeanStart();
        StartCoroutine("Animator");
        StartCoroutine("SelfDestroy");
    }

    void LeanStart()
    {
        y = transform.position.y;
        path = new Vector3[15];
        path[0] = new Vector3(14, y + 3, 0);
        path[1] = new Vector3(21, y + 4, 0);
        path[2] = new Vector3(14, y + 3, 0);
        path[3] = new Vector3(7, y + 4, 0);
        path[4] = new Vector3(0, y + 3, 0);
        path[5] = new Vector3(-7, y + 4, 0);
        path[6] = new Vector3(-14, y + 3, 0);
        path[7] = new Vector3(-21, y + 3, 0);
        path[8] = new Vector3(-14, y + 4, 0);
        path[9] = new Vector3(-7, y + 3, 0);
        path[10] = new Vector3(0, y + 4, 0);
        path[11] = new Vector3(7, y + 3, 0);
        path[12] = new Vector3(14, y + 4, 0);
        path[13] = new Vector3(21, y + 3, 0);
        path[14] = new Vector3(14, y + 3, 0);
        // The points sweep x from 21 to -21 and back, with heights alternating between y+3 and
        // y+4. Each pass takes 10 s, and loopCount -1 repeats it until LeanTween.cancel.
        LeanTween.moveSpline(gameObject, path, 10f).setOrientToPath2d(false).setLoopClamp().loopCount = -1;
    }

    IEnumerator Animator()
    {
        int i = 0;
        bool dir = true;
        while (true)
        {
            // The index runs 1, 2, 3, 2, 1, 0, 1 and so on, so Sprites needs at least four frames.
            if (i < 1)
                dir = true;
            if (i > 2)
                dir = false;
            if (dir)
                i++;
            if (!dir)
                i--;
            myRenderer.sprite = Sprites[i];
            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator SelfDestroy()
    {
        yield return new WaitForSeconds(3f);
        while (true)
        {
            // After a 3 s grace this is checked every 1.5 s. The bird is recycled once the hero is
            // more than 12 units above it.
            if (heroTransform.position.y - 12f > myTransform.position.y)
            {
                BackToPool();
            }
            yield return new WaitForSeconds(1.5f);
        }
    }

    void OnTriggerEnter2D(Collider2D her)
    {
        if (her.gameObject.tag == "collector" && !is_clicked)
        {
            audio.Play();
            is_clicked = true;
            // The int Random.Range excludes its maximum, so the reward is 175 to 224 gold.
            // is_clicked blocks a second payout until BackToPool clears it.
            int goldRandom = Random.Range(175, 225);
            PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + goldRandom);
            global_value.collected_treasure += goldRandom;
            coins_txt = GameObject.Find("Text_Coins").GetComponent<text_coins_script>();
            GameObject coinsEff = GameObject.Find("CoinsEffect");
            coinsEff.GetComponent<coinsEffect>().effect();
            coins_txt.add_gold(goldRandom);
            childGoldCollect.SetActive(true);
        }
    }
    void BackToPool()
    {
        LeanTween.cancel(gameObject);
        is_clicked = false;
        childGoldCollect.SetActive(false);
        StopAllCoroutines();
        SpawningPool.ReturnToCache(gameObject);
    }
}
