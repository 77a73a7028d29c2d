/*
 * Flips a sprite renderer through four blade frames every 0.01 s while enabled, and mirrors it
 * after each cycle; disabling stops the loop.
 */
using System.Collections;
using UnityEngine;
using DigitalRuby.Pooling;

public class BladeSpin : MonoBehaviour 
{
    public Sprite[] sprites;
    public SpriteRenderer myRenderer;

    void OnEnable()
    {
        StartCoroutine("Spin");
    }

    IEnumerator Spin()
    {
        var i = 0;
        while (true)
        {
            myRenderer.sprite = sprites[i];
            i++;
            // Only sprites 0 to 3 are ever shown, so one full mirrored pattern spans eight frames.
            if (i >= 4)
            {
                i = 0;
                myRenderer.flipX = !myRenderer.flipX;
            }
            yield return new WaitForSeconds(0.01f);
        }
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }
}
