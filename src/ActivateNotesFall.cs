/*
 * Starts a hanging notes object falling slowly the first time the hero enters this trigger, and
 * destroys it once the hero is more than 13 units above it.
 */
using UnityEngine;

public class ActivateNotesFall : MonoBehaviour {

	public Rigidbody2D rigidbodyNotes;

	bool isActive;

	public BoxCollider2D NotesColliderDetect;
	
	Transform heroTransform;
	Transform notesTransform;
	public GameObject notes;
	
	public void Start()
	{
		GameObject hero = GameObject.Find("Hero");
		heroTransform = hero.GetComponent<Transform>();
		notesTransform = notes.GetComponent<Transform>();
	}

	void OnTriggerEnter2D(Collider2D her){
		if (her.gameObject.tag == "hero") {
			if (!isActive) 
			{
			    isActive = true;

				// isActive and the disabled collider together make the fall start only once.
				NotesColliderDetect.enabled = false;

				rigidbodyNotes.gravityScale = 0.02f;
			}
			
		}
	}
	
	void FixedUpdate () {
		// Example: with the hero at y 20 and the notes at y 6.5, 20 - 13 = 7 > 6.5, so the notes
		// are destroyed.
		if(heroTransform.position.y-13 > notesTransform.position.y)
		{
			Destroy(notes);
		}
	}
}
