/*
 * Animates a light by stepping through its sprites forward unflipped, then backward flipped.
 */
using UnityEngine;
using System.Collections;

public class UfoGreenLight : MonoBehaviour
{
    public Sprite[] sprites;
    public SpriteRenderer myRenderer;

    void OnEnable()
    {
        StartCoroutine("Spin");
    }

    /// <summary>
    /// The index goes 1 to 7 with flipX off, then 6 down to 0 with flipX on, then rises again.
    /// sprites therefore needs at least eight entries, each shown for 0.01 s.
    /// </summary>
    IEnumerator Spin()
    {
        int i = 0;
        bool isFlipped = false;
        while (true)
        {
            if (i > 6)
            {
                isFlipped = true;
            }
            if (i < 1)
            {
                isFlipped = false;
            }
            if (isFlipped)
            {
                i--;
            }
            if (!isFlipped)
            {
                i++;
            }
            myRenderer.flipX = isFlipped;
            myRenderer.sprite = sprites[i];
            yield return new WaitForSeconds(0.01f);
        }
    }
    void OnDisable()
    {
        StopCoroutine("Spin");
    }
}
