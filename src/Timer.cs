/*
 * Counts whole seconds since the component was last enabled, logging the count every frame.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
    public int t;
    int startTime;

    	
		void OnEnable() {  
        	startTime = (int)Time.time;	
		}
				
    void Update() {
        
        t = (int)Time.time - startTime;
        print (t);
        

    }
}
