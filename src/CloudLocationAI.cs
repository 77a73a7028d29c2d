using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CloudLocationAI : MonoBehaviour {

	float levelBegining;
	float height;
	
	public float unDensity;
	public GameObject[] clouds;
	public GameObject cloudOfObfuscation;
	public GameObject lightningScreenFlash;

	public Transform heroTransform;
	Transform myTransform;
	bool isBegun, isEnded;
	
	public AudioSource audio;

	// Use this for initialization
	void Start () {
		
		myTransform = this.transform;
		myTransform.position = new Vector3(0, global_value.levelBeginings[3] - global_value.cloudHeight, 0);
		
		height = global_value.cloudHeight;
		levelBegining = global_value.levelBeginings [3] - height;
		
		float cloudY = levelBegining;
		int iterator = 0;
		
		while (cloudY < (levelBegining + height)) {
			
			// x comes from [-10, -5) or [5, 10), so side clouds stay off the centre strip.
			GameObject newCloud = Instantiate
				(clouds[Random.Range(0, clouds.Length)], 
					new Vector3(Random.Range(0, 2)==1 ? Random.Range(-10f, -5f) : Random.Range(5f, 10f),
						cloudY + Random.Range(-2f, 2f)), 
					new Quaternion());
			
			newCloud.GetComponent<SpriteRenderer>().flipX = Random.Range(0, 2) == 1;
			newCloud.transform.localScale = new Vector3(Random.Range(0.5f, 0.7f), Random.Range(0.5f, 0.7f));
			newCloud.transform.SetParent(myTransform);
			
			cloudY += unDensity;
			iterator++;
			
			if(iterator > 4)
			{
				iterator = 0;
				GameObject newCloudOfObfuscation = Instantiate
					(cloudOfObfuscation, 
						new Vector3(Random.Range(-3.5f, 3.5f),
							cloudY + Random.Range(-2f, 2f)), 
						new Quaternion());
				
				newCloudOfObfuscation.transform.SetParent(myTransform);
			}
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (!isBegun) {
			if (heroTransform.position.y > levelBegining) {
				isBegun = true;
				
				StartCoroutine("Lightning");
			}
		}
		
		if(!isEnded)
		{
			if (heroTransform.position.y > levelBegining + height) {
				isEnded = true;
				
				// The coroutine may be stopped mid-flash, so the flash object is switched off
				// explicitly.
				StopCoroutine("Lightning");
				lightningScreenFlash.SetActive(false);
				
			}
		}
	}
	
	
	
	IEnumerator Lightning()
	{
		while (true) {
			
			lightningScreenFlash.SetActive (true);
			yield return new WaitForSeconds (0.15f);
			lightningScreenFlash.SetActive (false);
			
			yield return new WaitForSeconds (0.5f);
			
			audio.Play ();
			
			// After the 0.15 s flash and the 0.5 s delay before thunder, the loop waits 1 to 7
			// seconds.
			yield return new WaitForSeconds (4 + Random.Range(-3f, 3f));
		}
		
	}
}
