/*
 * Puts the trail on the Default sorting layer at order 15, once, at start.
 */
using UnityEngine;

public class sorting_layer : MonoBehaviour
{

	public TrailRenderer trail;

	void Start () {
        trail.sortingLayerName = "Default";
        trail.sortingOrder = 15;
	}
	
	void Update () {
		
	}

}
