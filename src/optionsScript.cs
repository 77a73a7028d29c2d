/*
 * Syncs a quality toggle with the saved quality value and applies it by enabling or disabling the
 * light obstacle generator on each listed prefab, updating the global flag and the saved value.
 */
using UnityEngine;
using UnityEngine.UI;

public class optionsScript : MonoBehaviour {

	public GameObject[] prefabs;

	public Toggle toggle;
	// Use this for initialization
	void Start () {

		toggle.isOn = true;
		
		// A missing key reads as 0, so quality starts off until a value is saved.
		if (PlayerPrefs.GetInt ("quality") == 0){
			toggle.isOn =false;
		}else{
			toggle.isOn =true;
		}
		
		qualityHeight ();

	}
 
	public void qualityHeight(){
		// The flag and the save happen inside the loops, so with no prefabs neither changes.
		if (toggle.isOn ==false){
			foreach ( GameObject prefab in prefabs ){
				prefab.GetComponent<Light2D.LightObstacleGenerator>().enabled=false;
				global_value.highQuality=false;
				PlayerPrefs.SetInt ("quality",0);
			}
		}
		if (toggle.isOn ==true){
			foreach ( GameObject prefab in prefabs ){
				prefab.GetComponent<Light2D.LightObstacleGenerator>().enabled=true;
				global_value.highQuality=true;
				PlayerPrefs.SetInt ("quality",1);
			}
		}
	}

}
