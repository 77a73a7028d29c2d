/*
 * Sizes the main camera to the screen, follows the hero upward only, and fades the lighting as the
 * camera climbs toward the third level. Update moves the camera up while the hero rises, unless
 * BlockCamera has set isCamBlocked. UnblockCamera raises the camera in steps until it passes the
 * hero, then clears the block.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Light2D;
using DG.Tweening;

public class camera_script : MonoBehaviour
{
	Transform heroTrans, myTrans;
	Rigidbody2D heroPhys;
	public bool isCamBlocked = false;
	float size;
	public LightSprite heroLight;
	public LightingSystem lightSystem;
	public Material ignore, point20;
	public Camera lightCamera;
	Vector3 lastCameraPosition;

	void Start ()
	{
		heroTrans = GameObject.FindWithTag ("hero").transform;
		myTrans = Camera.main.transform;
		heroPhys = heroTrans.gameObject.GetComponent<Rigidbody2D> ();

		// This keeps the half-width at 10.3 units on any aspect ratio; a 1080 by 1920 portrait
		// screen gives a half-height of 18.3.
		size = 10.3f * Screen.height / Screen.width;
		Camera.main.orthographicSize = size;

		myTrans.position = new Vector3 (0, global_value.starting_position + Camera.main.orthographicSize + 0.3f, -5);
		GetComponent<BoxCollider2D> ().offset = new Vector2 (0, -1 * size - 4.5f);

		lastCameraPosition = new Vector3 (0f, -5f, 0f);
	}

	void Awake ()
	{
			if (global_value.highQuality)
			{
				heroLight.Material = point20;
				lightSystem.LightPixelSize = 0.1f;
				lightSystem.LightCameraSizeAdd = 2;
			}
			else
			{
				heroLight.Material = ignore;
				lightSystem.LightPixelSize = 0.5f;
				lightSystem.LightCameraSizeAdd = 1;
			}
	}

	void Update ()
	{

		if (!isCamBlocked)
		{
			// The camera never moves down here. It creeps up 0.015 per frame while the hero rises
			// near it, and snaps to 0.8 below the hero once it lags further.
			if (myTrans.position.y < heroTrans.position.y + 0.2f)
			{
				if (heroPhys.velocity.y > 0)
				{
					myTrans.position = myTrans.position + new Vector3 (0, 0.015f, 0);
				}
			}

		}


		if (!isCamBlocked)
		{
			if (myTrans.position.y < heroTrans.position.y - 0.8f)
			{
				if (heroPhys.velocity.y > 0)
				{
					myTrans.position = new Vector3 (0, heroTrans.position.y - 0.8f, -5);
					lastCameraPosition = myTrans.position;
				}
			}

		}

		AmbientColor (myTrans.position.y);
	}
	bool lightDisabled = false;
	bool lightSystemActive = true;
	void AmbientColor (float y)
	{
		if (lightSystemActive) {
			if (y > 0 && y < global_value.levelBeginings[2] - 60)
			{
				lightCamera.backgroundColor = new Color (0.16f, 0.16f, 0.16f);
			}

			if (y > global_value.levelBeginings[2] - 60 && y < global_value.levelBeginings[2] - 10)
			{
				// With L as levelBeginings[2], the grey rises 0.01 per unit from 0.16 at L-50 to
				// the 0.5 cap at L-16. The hero light's alpha fades as 0.5 minus that value.
				float color = (0.16f) + ((y - global_value.levelBeginings[2] + 50) * 0.01f);
				if (color > 0.5f)
				{
					color = 0.5f;
				}
				if (color < 0.16f)
				{
					color = 0.16f;
				}
				lightCamera.backgroundColor = new Color (color, color, color);

				heroLight.Color = new Color (1, 1, 1, 0.5f - color);
			}
			if (y > global_value.levelBeginings[2] - 10 && !lightDisabled)
			{
				lightDisabled = true;
				heroLight.gameObject.SetActive (false);
			}
			if (y > global_value.levelBeginings[2] - 10)
			{
				lightCamera.backgroundColor = new Color (0.5f, 0.5f, 0.5f);

				// Clearing lightSystemActive makes this one-way: after the camera passes L-10,
				// later calls do nothing.
				LightingSystem.Instance.enabled = false;
				lightSystemActive = false;
			}
		}
	}

	public void BlockCamera ()
	{
		isCamBlocked = true;
	}

	public void UnblockCamera ()
	{
		StartCoroutine ("SlowCameraUnblocking");
	}

	IEnumerator SlowCameraUnblocking ()
	{
		while (true)
		{
			myTrans.position += new Vector3 (0, 0.2f, 0);
			if (myTrans.position.y > heroTrans.position.y)
			{
				isCamBlocked = false;
				yield break;
			}
			yield return new WaitForSeconds (0.03f);
		}
	}

}
