/*
 * Switches game objects and sprite renderers on or off by comparing the main camera's height
 * against per-item ranges. Start derives some ranges from global_value level heights and sets the
 * initial object states. Update refreshes the cached camera height, which two polling coroutines
 * read: objects about once a second, renderers only inside a middle height band.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class gameObjectEnabler : MonoBehaviour
{

	public GameObject[] objects;
	public float[] enableY;
	public float[] disableY;

	public SpriteRenderer[] renderers;
	public float[] showY;
	public float[] hideY;

	private float currentHeight;

	private Transform cameraTransform;

	// Use this for initialization
	void Start ()
	{
		cameraTransform = Camera.main.gameObject.transform;
		// Overwrites inspector values for slots 1–5, so enableY needs at least six entries and
		// disableY at least five. With levelBeginings[1] = 500, object 1 is active only for
		// heights between 480 and 540.
		enableY[1] = global_value.levelBeginings[1] - 20f;
		disableY[1] = global_value.levelBeginings[1] + 40f;

		enableY[2] = global_value.levelBeginings[2] - 20f;
		disableY[2] = global_value.levelBeginings[2] + 160f;

		enableY[3] = global_value.levelBeginings[3] - 20f;
		disableY[3] = global_value.levelBeginings[3] + 180f;

		// With the defaults (2250, cloudHeight 100), slot 4 is active between 2130 and 2270.
		enableY[4] = global_value.levelBeginings[3] - global_value.cloudHeight - 20f;
		disableY[4] = global_value.levelBeginings[3] + 20f;

		enableY[5] = global_value.levelBeginings[3] + 500f;

		currentHeight = cameraTransform.position.y;
		for (int i = 0; i < objects.Length; i++) {
			if (currentHeight > enableY [i] && currentHeight < disableY [i]) {
				objects [i].SetActive (true);
			} else {
				objects [i].SetActive (false);
			}
		}

		// showY and hideY are entered as offsets and become absolute here; with the defaults each
		// gains 990.
		for (int i = 0; i < showY.Length; i++) {
			showY [i] += global_value.levelBeginings [2] - 260f;
			hideY [i] += global_value.levelBeginings [2] - 260f;
		}

		StartCoroutine ("CheckerObjects");
		StartCoroutine ("CheckerRenderer");
	}

	void Update ()
	{
		currentHeight = cameraTransform.position.y;
		
	}


	IEnumerator CheckerObjects ()
	{
		yield return new WaitForSeconds (0.01f);
		while (true) {
			for (int i = 0; i < objects.Length; i++) {
				if (currentHeight > enableY [i] && currentHeight < disableY [i]) {
					objects [i].SetActive (true);
				} else {
					objects [i].SetActive (false);
				}
			}
			yield return new WaitForSeconds (1f);
		}
	}

	IEnumerator CheckerRenderer ()
	{
		yield return new WaitForSeconds (0.01f);
		float yMin = global_value.levelBeginings [2] - 20f;
		float yMax = global_value.levelBeginings [3] + 100f;
		while (true) {
			// Renderers are updated only between 1230 and 2350 by default; outside that band they
			// keep their last state.
			if (currentHeight > yMin && currentHeight < yMax) {
				for (int i = 0; i < renderers.Length; i++) {
					if (currentHeight > showY [i] && currentHeight < hideY [i]) {
						renderers [i].enabled = true;
					} else {
						renderers [i].enabled = false;
					}
				}
				yield return new WaitForSeconds (0.3f);
			}
			yield return new WaitForSeconds (1f);
		}
	}	
}
