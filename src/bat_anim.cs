/*
 * Loops a sprite animation at 0.02 s per frame from a random starting frame.
 */
using UnityEngine;
using System.Collections;

public class bat_anim : MonoBehaviour {

	
    private SpriteRenderer sprite_rndr;
    public Sprite[] sprites;

    private bool is_flipped;

	void Start () {
	
        sprite_rndr = GetComponent<SpriteRenderer>();
        StartCoroutine("animator");

	}

    IEnumerator animator()
    {

        // j starts at 0 to 3 and is incremented before use, so the first frame shown is 1 to 4.
        int j = Random.Range(0, 4);
        while(true)
        {

            j++;
            if (j >= sprites.Length)
            {
                j = 0;
            }

            sprite_rndr.sprite = sprites[j];

            yield return new WaitForSeconds(0.02f);
            
        }

    }

}
