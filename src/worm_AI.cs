using UnityEngine;
using Soomla;
using Soomla.Profile;

/// <summary>
/// Worm that waits delay seconds after enabling, then loops a 15-point spline left and right across
/// the screen every 9 seconds.
/// </summary>
public class worm_AI : MonoBehaviour
{
	Vector3[] path;
	public float delay;
	float y;
	float startTime;
	float beats;

	void OnEnable()
	{
		// Clears any pending LeanStart and running tween so a pooled re-enable never leaves two
		// loops going.
		CancelInvoke ();
		startTime = Time.time;
		beats = 0;
		LeanTween.cancel (this.gameObject);
		this.gameObject.GetComponent<SpriteRenderer> ().enabled = false;
		Invoke ("LeanStart", delay);
	}
	
	void LeanStart()
	{
		y = this.transform.parent.position.y;
		this.transform.position = new Vector3 (21, y, 0);
		this.transform.eulerAngles = new Vector3 (0, 0, 0);
		
		// Starts only when called within 0.15 s of the expected time; a late call reschedules
		// to the next 9 s beat instead of starting off-beat.
		if (Time.time > startTime + delay + 9 * beats - 0.15
			&& Time.time < startTime + delay + 9 * beats + 0.15) 
		{ // 0.15 - tolerance diapasone to prevent repeating leanTween
			this.gameObject.GetComponent<SpriteRenderer> ().enabled = true;
			y = this.transform.position.y;
			path = new Vector3[15];
			path [0] = new Vector3 (14, y, 0);
			path [1] = new Vector3 (21, y + 2, 0);
			path [2] = new Vector3 (14, y, 0);
			path [3] = new Vector3 (7, y + 2, 0);
			path [4] = new Vector3 (0, y, 0);
			path [5] = new Vector3 (-7, y + 2, 0);
			path [6] = new Vector3 (-14, y, 0);
			path [7] = new Vector3 (-21, y + 2, 0);
			path [8] = new Vector3 (-14, y + 4, 0);
			path [9] = new Vector3 (-7, y + 2, 0);
			path [10] = new Vector3 (0, y + 4, 0);
			path [11] = new Vector3 (7, y + 2, 0);
			path [12] = new Vector3 (14, y + 4, 0);
			path [13] = new Vector3 (21, y + 2, 0);
			path [14] = new Vector3 (14, y, 0);
			// 9 s per pass with loopCount -1 makes the loop endless until OnDisable cancels it.
			LeanTween.moveSpline (this.gameObject, path, 9f)
				.setOrientToPath2d (true)
				.setLoopClamp()
				.loopCount=-1;
		} else {
			float lateBy = Time.time - (startTime + delay + 9 * beats);
			beats += 1;
			// Example: delay 2, called 0.4 s late gives lateBy 0.4, so the retry comes after 9 - 0.4
			// = 8.6 s, on the next beat.
			Invoke ("LeanStart", 9 - lateBy);
		}
	}

	void OnDisable()
	{
		LeanTween.cancel (this.gameObject);
		this.transform.eulerAngles = new Vector3 (0, 0, 0);
		// Puts the worm back at its fixed local spot so the next enable starts from the same
		// place.
		this.transform.localPosition = new Vector3 (-0.5F, 1.47F, 0F);
	}

	void OnTriggerEnter2D(Collider2D her){
		if (her.gameObject.tag == "hero") {
			// Knocks the hero down with a random sideways push between -100 and 100.
			her.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-100f, 100f),-100f));
		}
		if (her.gameObject.tag == "destoyWorm") {
			Destroy(this.gameObject);
		}
	}
}
