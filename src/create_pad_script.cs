/*
 * Turns a left mouse click into a platform placed at the clicked world point. Update reads the
 * main camera's mapping of the cursor every frame. A click counts only inside a horizontal window
 * before the final fight, and only outside a corner region during it. Each counted click plays a
 * sound, restarts the sprite animation, drops pending timed calls, activates touchPusher shortly
 * after and keeps the collider off for 0.2 s. destroyPlatform stops all of that and shows
 * emptySprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class create_pad_script : MonoBehaviour
{

	[HideInInspector]private bool mouse0_pressed = false;
	private Vector3 mouse_click;


	private Transform myTransform;
	private Collider2D myCollider;
	private SpriteRenderer myRenderer;

	public GameObject touchPusher;

	public AudioSource creationPlatform;

	public Sprite[] animStart;
	public Sprite[] animEnd;
	private Sprite emptySprite;
    public bool isFinalFightBegun;

	// Use this for initialization
	void Start ()
	{
		myTransform = this.transform;
		myCollider = this.gameObject.GetComponent<Collider2D> ();
		myRenderer = this.gameObject.GetComponent<SpriteRenderer> ();
	}

	void  Update(){
		Vector3 point_of_click = Input.mousePosition;
		// ScreenToWorldPoint keeps a camera-dependent z, so z is zeroed before the point is used
		// as the pad's position.
		mouse_click = Camera.main.ScreenToWorldPoint (point_of_click);
        if (Input.GetMouseButtonDown(0))
		{
            // Before the final fight, only clicks with world x strictly between -5 and 5 place a
            // pad; other clicks are ignored.
            if (!isFinalFightBegun && mouse_click.x > -5f && mouse_click.x < 5f)
            {
                mouse0_pressed = true;
                mouse_click.z = 0;
                creationPlatform.Play(); 
                if (mouse0_pressed)
                {
                    myTransform.position = mouse_click;
                    // Stopping before starting makes a repeated click restart the animation from
                    // its first frame instead of running two coroutines on one renderer.
                    StopCoroutine("PadAnimator");
                    StartCoroutine("PadAnimator");
                    // CancelInvoke removes any Push or colliderEnabler still pending from an
                    // earlier click, so the new timings start fresh.
                    CancelInvoke();
                    myCollider.enabled = false;
                    Invoke("Push", 0.01f);
                    Invoke("colliderEnabler", 0.2f);
                    mouse0_pressed = false;
                }
            }
            if (isFinalFightBegun && !CheckIfCorner(mouse_click.x,mouse_click.y))
            {
                mouse0_pressed = true;
                mouse_click.z = 0;
                creationPlatform.Play();
                if (mouse0_pressed)
                {
                    myTransform.position = mouse_click;
                    StopCoroutine("PadAnimator");
                    StartCoroutine("PadAnimator");
                    CancelInvoke();
                    myCollider.enabled = false;
                    Invoke("Push", 0.01f);
                    Invoke("colliderEnabler", 0.2f);
                    mouse0_pressed = false;
                }
            }

		}
	}

    /// <summary>
    /// Returns true only when x &gt; 12, y &lt; 3508 and y - 3502.8 &lt; x - 11.6; e.g. x=13,
    /// y=3503 gives 0.2 &lt; 1.4, so that click is rejected.
    /// </summary>
    private bool CheckIfCorner(float x, float y)
    {
        if (x > 12)
        {
            if (y < 3508)
            {
                if ((y - 3502.8f) < (x - 11.6f))
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        return false;
    }

	void Push ()
	{
		touchPusher.SetActive(true);
	}

	void colliderEnabler ()
	{
		myCollider.enabled = true;
	}

	/// <summary>
	/// Shows animStart frames every 0.02 s, then animEnd frames every 0.03 s; the last animEnd
	/// sprite remains displayed.
	/// </summary>
	IEnumerator PadAnimator ()
	{
		for (int i = 0; i < animStart.Length; i++) {
			myRenderer.sprite = animStart [i];
			yield return new WaitForSeconds (0.02f);
		}
		for (int i = 0; i < animEnd.Length; i++) {
			myRenderer.sprite = animEnd [i];
			yield return new WaitForSeconds (0.03f);
		}
	}

	public void destroyPlatform ()
	{
		CancelInvoke ();
		StopCoroutine ("PadAnimator");
		myCollider.enabled = false;
		myRenderer.sprite = emptySprite;
	}

}
