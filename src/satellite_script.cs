/*
 * A pooled collectible that moves on an ellipse with half-axes radiusA and radiusB, centred at x =
 * 0 and at the height the hero had when the collectible was enabled. It returns itself to the pool
 * 3 s after being enabled. The first collector-tagged trigger adds 225 to 299 gold to the saved
 * total, the run's tally and the on-screen counter.
 */
using UnityEngine;
using DigitalRuby.Pooling;

public class satellite_script : MonoBehaviour
{

    private Transform satelliteTransform;
    private Transform targetTransform;

    public  float radiusA;
    public  float radiusB;

    private float timer;
    private int mirror;
    private float height;
    private float alpha;

    public  float speedSatellite;


    private bool is_clicked;

    public AudioSource audio;

    public GameObject childGoldCollect;

    private text_coins_script coins_txt;

    void OnEnable()
    {
        satelliteTransform = transform;
        GameObject hero = GameObject.FindGameObjectWithTag("hero");
        targetTransform = hero.transform;

        Invoke("BackToPool", 3f);

        height = targetTransform.position.y;

        // mirror is ±1 and flips the ellipse horizontally.
        mirror = Random.Range(0, 2);
        if(mirror == 1)
        {
            mirror = -1;

        }
        else
        {
            mirror = 1;
        }

   }

    void BackToPool()
    {
        is_clicked = false;
        childGoldCollect.SetActive(false);
        SpawningPool.ReturnToCache(gameObject);


    }
    
    void FixedUpdate()
    {

        // alpha grows by speedSatellite each physics step and is scaled by 0.005 to get an angle
        // in radians. With speedSatellite 2, a full turn (2π) takes about 628 steps.
        alpha += speedSatellite;
        transform.position = new Vector2(radiusA  * Mathf.Cos(alpha * 0.005f) * mirror, radiusB * Mathf.Sin(alpha * 0.005f) + height);
    }




    void OnTriggerEnter2D(Collider2D her)
    {

        if (her.gameObject.tag == "collector" && !is_clicked)
        {

            is_clicked = true;

            // The integer upper bound is excluded, so the gain is 225 to 299.
            int addGold = Random.Range(225, 300);
            PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + addGold);
            global_value.collected_treasure += addGold;

            coins_txt = GameObject.Find("Text_Coins").GetComponent<text_coins_script>();

            GameObject coinsEff = GameObject.Find("CoinsEffect");
            coinsEff.GetComponent<coinsEffect>().effect();

            

            coins_txt.add_gold(addGold);

            childGoldCollect.SetActive(true);

            try
            {
                audio.Play();
            }
            catch { }

        }

    }





}
