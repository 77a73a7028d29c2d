/*
 * Counts jumps into global_value.jumps_amount and, on each jump, shows the current height rather
 * than the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class text_jumps_script : MonoBehaviour {

	Text txt;
	int jumps_amount=0;

	// Use this for initialization
	void Start () {
		txt = GetComponent<Text> ();
	}
	
	public void jump_increment(){
		jumps_amount++;
		global_value.jumps_amount = jumps_amount;

		// The cast truncates; for example, 12.9 shows as 12.
		int newHeight = (int)(global_value.height);
		txt.text = newHeight.ToString ();
	}
}
