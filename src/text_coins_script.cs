/*
 * Shows the gold count in a UI Text, read from saved gold at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class text_coins_script : MonoBehaviour {
	
	Text txt;
	public int current;

	// Use this for initialization
	void Start () {
		txt = GetComponent<Text> ();
		current = PlayerPrefs.GetInt ("gold");
		txt.text = current.ToString ();
	}
	
	/// <summary>
	/// Changes only the shown count, not the saved gold; UpdateCurrentGold reloads the saved value.
	/// </summary>
	public void add_gold(int add){
		current = current+add;
		txt.text = current.ToString ();
	}
	
	public void UpdateCurrentGold(){
		current = PlayerPrefs.GetInt ("gold");
		txt.text = current.ToString ();
	}
}
