/*
 * Pooled treasure chest. Each enable schedules Placer, which moves the chest to the left or right
 * wall at its current height and starts a check every second that returns it to the pool once the
 * hero is 15 units above. The first collector contact adds 125 to 174 gold to the saved total, the
 * run tally and the display, fires the coin effect and plays the opening frames.
 */
using UnityEngine;
using System.Collections;
using DigitalRuby.Pooling;

public class treasure_AI : MonoBehaviour {
	
	SpriteRenderer sprt_rndr;

	public GameObject child_gold_effect;
	public Sprite[] treasure_open_sprites;
	bool is_touched;
	text_coins_script coins_txt;	
	public AudioSource audio;
	
	Transform heroTransform, myTransform;
	
	void OnEnable(){
		// Placer runs 0.1 s after each enable, using the y position the chest has at that moment.
		Invoke ("Placer", 0.1f);
	}
	
	void Placer () {
		sprt_rndr = GetComponent<SpriteRenderer> ();
		coins_txt = GameObject.Find ("Text_Coins").GetComponent<text_coins_script> ();
		
		sprt_rndr.sprite = treasure_open_sprites [0];
		
		myTransform = this.transform;
		float newHeight = myTransform.position.y;
		// The integer range gives 0 or 1, one per wall.
		int side = Random.Range(0,2);
		if(side == 0){
			myTransform.position = new Vector3(-8.75f, newHeight);
		}
		if(side == 1){
			myTransform.position = new Vector3(8.75f, newHeight);
		}
		
		heroTransform = GameObject.FindGameObjectWithTag("hero").transform;
		
		StartCoroutine ("SelfDestroy");
	}

	
	IEnumerator SelfDestroy(){
		
		yield return new WaitForSeconds (0.5f);
		
		while (true) {
			
			// Example: hero at 30 and chest at 14 differ by 16, so the chest returns to the pool.
			if(heroTransform.position.y - myTransform.position.y > 15){
				
				// Resetting before the return makes a reused chest closed and collectible again.
				sprt_rndr.sprite = treasure_open_sprites [0];
				is_touched = false;
				child_gold_effect.SetActive (false);
				
				SpawningPool.ReturnToCache(this.gameObject);
				
				
				yield break;
			}
			yield return new WaitForSeconds (1);
		}
	}
	
	void OnTriggerEnter2D(Collider2D her){
		if (her.gameObject.tag == "collector" && !is_touched) {

			
			// The upper bound is excluded, so the gold is 125 to 174.
			int addGold = Random.Range(125,175);

			PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold")+(addGold));
			global_value.collected_treasure += addGold;
			
			/* Particles create systems */
			GameObject CoinsEf = GameObject.Find("CoinsEffect");
			coinsEffect cEffScript = CoinsEf.GetComponent<coinsEffect>();
			cEffScript.effect();
			/* Particles create systems */
			

			coins_txt.add_gold (addGold);
			// Blocks repeat awards until SelfDestroy resets the flag on recycling.
			is_touched = true;
			
			StartCoroutine("open_animation");
		}
	}

	/// <summary>
	/// Needs at least three sprites and ends on index 2.
	/// </summary>
	IEnumerator open_animation(){
		
		audio.Play();
		
		child_gold_effect.SetActive (true);
		sprt_rndr.sprite = treasure_open_sprites [0];
		yield return new WaitForSeconds (0.1f);

		sprt_rndr.sprite = treasure_open_sprites [1];
		yield return new WaitForSeconds (0.1f);

		sprt_rndr.sprite = treasure_open_sprites [2];

	}
}
