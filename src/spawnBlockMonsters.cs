/*
 * Runs a one-shot monster encounter when the hero first enters this trigger, choosing which of
 * three monsters to place and show from the saved "unlockedlevel" value. Update polls the game
 * script for a payment flag; when it is set, it clears it and calls removeMonsters, which starts a
 * different exit for each level value. Three flags carry work across frames: checkPositionMonster
 * hides monsters 0 and 1 once the hero climbs high enough, isRunAway drives monster 2 upward, and
 * offPipes winds the steam pipes down over four seconds before arming checkPositionMonster.
 */
using UnityEngine;
using System.Collections;

public class spawnBlockMonsters : MonoBehaviour {

	/// <summary>
	/// Blocks re-entry into OnTriggerEnter2D until removeMonsters clears it, so each encounter
	/// starts once.
	/// </summary>
	private bool isActive;
	public Transform[] monstersTransform;
	public GameObject[] monsters;
	public Transform positionMonsters;
	public ParticleSystem[] pipesParticle;
	public GameObject[] steams;
	public Collider2D[] colliders;
	public Collider2D[] wormDestroyColliders;
	public menu_in_game gameScript;
	private bool isPay;
	private bool checkPositionMonster;
	private Transform heroTransform;
	private bool isRunAway;

	public AudioSource pipeL;
	public AudioSource pipeR;

	// Use this for initialization
	void Start () {
		heroTransform = GameObject.Find ("Hero").GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update () {
		// The flag is reset through SetIsPay right away, so removeMonsters runs once per payment
		// rather than every frame.
		isPay = gameScript.GetIsPayPendalf ();
		if (isPay == true) {
			gameScript.SetIsPay(false);
			removeMonsters();
		}
		if (checkPositionMonster == true) {
			// Monsters 0 and 1 stay visible until the hero is more than 20 units above the start
			// of level index 2.
			if (heroTransform.position.y > global_value.levelBeginings [2] + 20f) {
				monsters[0].SetActive(false);
				monsters[1].SetActive(false);
				checkPositionMonster = false;
			}
		}
		if (isRunAway == true) {
			// The target is always 15 units above the current position, so the monster keeps
			// rising at 15 units per second until the distance check below stops it.
			monstersTransform[2].position = Vector2.MoveTowards(monstersTransform[2].position, new Vector2(monstersTransform[2].position.x,
			                                                      monstersTransform[2].position.y + 15f), 15f * Time.deltaTime);
			if(monstersTransform[2].position.y - heroTransform.position.y > 20f) {
				isRunAway = false;
				monsters[2].SetActive(false);
			}
		}
	}

	public void OnTriggerEnter2D(Collider2D her) {
		if (her.tag == "hero" && isActive == false) {
			isActive = true;
			// Saved level values 0, 2 and 3 choose monsters 0, 1 and 2, and each is placed at its
			// own x and the start height of level index 1, 2 or 3; any other value shows nothing.
			int a = PlayerPrefs.GetInt ("unlockedlevel");
			if (a == 0) {
				positionMonsters.position = new Vector2 (monstersTransform[0].position.x, global_value.levelBeginings [1]);
				monsters[0].SetActive(true);
			}
			if (a == 2) {
				positionMonsters.position = new Vector2 (monstersTransform[1].position.x, global_value.levelBeginings [2]);
				monsters[1].SetActive(true);
			}
			if (a == 3) {
				positionMonsters.position = new Vector2 (monstersTransform[2].position.x, global_value.levelBeginings [3]);
				monsters[2].SetActive(true);
			}

		}
	}

	public void removeMonsters() {
		isActive = false;
		// Level 2 enables the worm colliders and starts the height check, level 3 shakes down the
		// pipes first, and level 4 sends monster 2 running.
		int a = PlayerPrefs.GetInt ("unlockedlevel");
		if (a == 2) {
			wormDestroyColliders[0].enabled = true;
			wormDestroyColliders[1].enabled = true;
			checkPositionMonster = true;
		}
		if (a == 3) {
			StartCoroutine("offPipes");
		}
		if (a == 4) {
			isRunAway = true;
		}
	}

	/// <summary>
	/// Shrinks both pipe particle systems in four one-second steps (size 1.7, 1.3, 0.7, 0.3;
	/// lifetime 4, 3, 1, 0.3), then disables their colliders, steam and sound. WaitForSeconds uses
	/// scaled time, so a zero time scale delays this.
	/// </summary>
	IEnumerator offPipes() {
		pipesParticle [0].startSize = 1.7f;
		pipesParticle [1].startSize = 1.7f;
		pipesParticle [0].startLifetime = 4f;
		pipesParticle [1].startLifetime = 4f;
		yield return new WaitForSeconds (1f);
		pipesParticle [0].startSize = 1.3f;
		pipesParticle [1].startSize = 1.3f;
		pipesParticle [0].startLifetime = 3f;
		pipesParticle [1].startLifetime = 3f;
		yield return new WaitForSeconds (1f);
		pipesParticle [0].startSize = 0.7f;
		pipesParticle [1].startSize = 0.7f;
		pipesParticle [0].startLifetime = 1f;
		pipesParticle [1].startLifetime = 1f;
		yield return new WaitForSeconds (1f);
		pipesParticle [0].startSize = 0.3f;
		pipesParticle [1].startSize = 0.3f;
		pipesParticle [0].startLifetime = 0.3f;
		pipesParticle [1].startLifetime = 0.3f;
		yield return new WaitForSeconds (1f);
		colliders [0].enabled = false;
		colliders [1].enabled = false;
		steams [0].SetActive (false);
		steams [1].SetActive (false);
		pipeL.Stop ();
		pipeR.Stop ();
		checkPositionMonster = true;
	}

}
