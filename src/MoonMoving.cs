/*
 * Moves and grows this object across the height range from 100 below to 150 above the fourth level
 * beginning, with a coroutine switching the effect on and off every four seconds.
 */
using UnityEngine;
using System.Collections;

public class MoonMoving : MonoBehaviour {
	
	bool inRange;
	Transform myTransform;
	
	/// <summary>
	/// These initializers read global_value when the component is constructed.
	/// </summary>
	float moveBeginPoint = global_value.levelBeginings[3]-100;
	float moveStopPoint = global_value.levelBeginings[3]+150;
	
	// Use this for initialization
	void Start () {
	
		myTransform = this.transform;
		
		StartCoroutine ("CheckHeight");
	}
	
	// Update is called once per frame
	void Update () {
	
		if (inRange) {
			float heightNow = myTransform.position.y - moveBeginPoint;
			
			// Example: heightNow 100 gives local y 6 and scale 0.7.
			float y_pos = 8 - (heightNow/50);
			float scale = 0.5f + (heightNow/500f);
			myTransform.localPosition = new Vector3(7, y_pos, 10);
			myTransform.localScale = new Vector3(scale, scale, scale);

		}
		
	}
	
	
	
	IEnumerator CheckHeight()
	{
		while (true) {

			if (myTransform.position.y > moveBeginPoint) {
				inRange = true;
			}
			
			if(myTransform.position.y > moveStopPoint)
			{
				inRange = false;
			}
			
			// Range changes are noticed up to 4 s late.
			yield return new WaitForSeconds (4);
		}
		
	}
}
