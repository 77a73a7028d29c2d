/*
 * Spawns pooled monsters and gold above the hero as it climbs. After a 2 s delay, two coroutines
 * run once a second. Each re-picks the level from this object's height, which sets the prefab name
 * lists and spacing. It spawns only when the hero has risen far enough past the previous spawn.
 * is_spawn_blocked stops monster spawns only; UnBlockSpawn clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DigitalRuby.Pooling;

public class generate_monsters : MonoBehaviour
{
	/// <summary>
	/// Copies the first four level heights when the component is created; later changes to
	/// global_value.levelBeginings are not seen here.
	/// </summary>
	private float[] levelBounds = {global_value.levelBeginings[0],global_value.levelBeginings[1],global_value.levelBeginings[2],global_value.levelBeginings[3]};
	public string[] currentMonsters;
	public string[] currentGold;
	public string[] monstersL1;
	public string[] goldL1;
	public string[] monstersL2;
	public string[] goldL2;
	public string[] monstersL3;
	public string[] goldL3;
	public string[] monstersL4;
	public string[] goldL4;

	private float lastMonster;
	private float lastGold;

	private float monsterDelay = 10f;
	private float goldUndensity = 20f;
	private Transform hero_transform;


	public bool is_spawn_blocked;


	// Use this for initialization
	void Start ()
	{ hero_transform = GameObject.FindGameObjectWithTag ("hero").transform;
		DefineCurrentLevel (global_value.starting_position);
		StartCoroutine ("MonsterGeneratorEveryXtimeDelay");
		StartCoroutine ("GoldGeneratorEveryXtimeDelay");
	}

	void AddMonster (float y)
	{
		// The integer Range excludes 100, giving 1–99. Above 65 (34 values) a second monster
		// appears 12 above the hero; above 90 (9 values) a third also appears 18 above.
		int chance = UnityEngine.Random.Range (1, 100);
		lastMonster = y + 15f;
		int monsterToGenerate = UnityEngine.Random.Range (0, currentMonsters.Length);
		GameObject currentMonster;
		currentMonster = SpawningPool.CreateFromCache (currentMonsters [monsterToGenerate]);
		currentMonster.transform.position = new Vector3 (UnityEngine.Random.Range (-3.7f, 3.7f), y + 15f, 0);
		if (chance > 65) {
			int monsterToGenerate2 = UnityEngine.Random.Range (0, currentMonsters.Length);
			GameObject currentMonster2;
			currentMonster2 = SpawningPool.CreateFromCache (currentMonsters [monsterToGenerate2]);
			currentMonster2.transform.position = new Vector3 (UnityEngine.Random.Range (-3.7f, 3.7f), y + 12f, 0);
		}
		if (chance > 90) {
			int monsterToGenerate3 = UnityEngine.Random.Range (0, currentMonsters.Length);
			GameObject currentMonster3;
			currentMonster3 = SpawningPool.CreateFromCache (currentMonsters [monsterToGenerate3]);
			currentMonster3.transform.position = new Vector3 (UnityEngine.Random.Range (-3.7f, 3.7f), y + 18f, 0);
		}
	}

	void AddGold (float y)
	{

		int goldToGenerate = UnityEngine.Random.Range (0, currentGold.Length);
		GameObject goldObject;
		goldObject = SpawningPool.CreateFromCache (currentGold [goldToGenerate]);
		goldObject.transform.position = new Vector3 (UnityEngine.Random.Range (-4f, 4f), y + 15.5f, 0);
		lastGold = y + 15.5f;
	}

	IEnumerator MonsterGeneratorEveryXtimeDelay ()
	{ 
		yield return new WaitForSeconds (2f);
		while (true) {
			DefineCurrentLevel (this.transform.position.y + 15.5f);
			// lastMonster is the previous hero height plus 15, so the hero must climb monsterDelay
			// beyond it. Level 1 example: a spawn at 100 sets lastMonster 115, and the next needs
			// the hero above 122.
			if (hero_transform.position.y > lastMonster + monsterDelay - 15f) {
			    if (!is_spawn_blocked)AddMonster (hero_transform.position.y);
			}
			yield return new WaitForSeconds (1f);
		}
	}

	IEnumerator GoldGeneratorEveryXtimeDelay ()
	{
		yield return new WaitForSeconds (2f);
		while (true) {
			DefineCurrentLevel (this.transform.position.y + 15.5f);
			// Same rule with goldUndensity and the 15.5 offset.
			if (hero_transform.position.y > lastGold + goldUndensity - 15.5f) {
				AddGold (hero_transform.position.y);
			}
			yield return new WaitForSeconds (1f);
		}
	}

	/// <summary>
	/// nowLevel is the highest i where height + 16 exceeds levelBounds[i-1]; e.g. 490 gives 506
	/// &gt; 500, so level 2. changeMonsters starts at 1 on every call, so the resulting level is
	/// applied each time.
	/// </summary>
	public void DefineCurrentLevel (float height)
	{
		int changeMonsters = 1;
		int nowLevel = 1;
		for (int i = 1; i <= 4; i++) {
			if (height + 16f > levelBounds [i - 1]) {
				nowLevel = i;
			}
		}
		if (nowLevel > changeMonsters) {
			ChangeCurrentMonsters (nowLevel);
			changeMonsters = nowLevel;
		}
		if (nowLevel == 1) {
			ChangeCurrentMonsters (nowLevel);
		}
	}

	/// <summary>
	/// Values other than 1–4 leave the current lists and spacing unchanged.
	/// </summary>
	public void ChangeCurrentMonsters (int level)
	{
		switch (level) {
		case 1:
			currentMonsters = monstersL1;
			currentGold = goldL1;
			monsterDelay = 22f;
			goldUndensity = 77f;
			break;
		case 2:
			currentMonsters = monstersL2;
			currentGold = goldL2;
			monsterDelay = 23f;
			goldUndensity = 80f;
			break;
		case 3:
			currentMonsters = monstersL3;
			currentGold = goldL3;
			monsterDelay = 24f;
			goldUndensity = 84f;
			break;
		case 4:
			currentMonsters = monstersL4;
			currentGold = goldL4;
			monsterDelay = 25f;
			goldUndensity = 87f;
			break;
		}
	}

	public void UnBlockSpawn()
	{
        is_spawn_blocked = false;
	}
}
