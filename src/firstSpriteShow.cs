/*
 * After a half-second pause, plays the firstSprites frames once on this object's SpriteRenderer,
 * one every 0.03 s, leaving the last frame shown.
 */
using UnityEngine;
using System.Collections;

public class firstSpriteShow : MonoBehaviour {

	public Sprite[] firstSprites;
	SpriteRenderer myRenderer;

	// Use this for initialization
	void Start () {
		myRenderer = gameObject.GetComponent <SpriteRenderer> ();
		StartCoroutine ("SpriteShower");
	}
	

	IEnumerator SpriteShower(){
		yield return new WaitForSeconds (0.5f);
		// An empty array leaves the sprite unchanged.
		for (int i = 0; i < firstSprites.Length; i++) {
			myRenderer.sprite = firstSprites[i];
			yield return new WaitForSeconds (0.03f);
		}
	}
}
