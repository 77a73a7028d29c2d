/*
 * Aims a chameleon head at the hero every physics step and fires its tongue once, on the hero's
 * first trigger contact. enlarger grows the tongue until it reaches the hero. disabler then gives
 * one strong pull and holds in_range for 0.8 s while FixedUpdate keeps pulling, and enshorter
 * finally retracts the tongue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class chameleon_AI : MonoBehaviour
{
    public Transform head_tr, tongue_tr, aim;

    private Rigidbody2D hero_body;

    private Transform hero_tr;
    private bool in_range, is_activated;
    float angle, distance;
    void Start()
    {
        hero_tr = GameObject.FindGameObjectWithTag("hero").GetComponent<Transform>();
        hero_body = GameObject.FindGameObjectWithTag("hero").GetComponent<Rigidbody2D>();
    }
    void FixedUpdate()
    {
        distance = Vector2.Distance(hero_tr.position, head_tr.position);
        angle = Vector2.Angle(hero_tr.position - head_tr.position, aim.position - head_tr.position);
        // Vector2.Angle is unsigned, so whether the head is above the hero chooses the rotation's
        // sign.
        head_tr.eulerAngles = new Vector3(0, 0, head_tr.position.y > hero_tr.position.y ? angle : -angle);

        if (in_range)
        {
            tongue_tr.localScale = new Vector3(distance, 1, 1);
            hero_body.AddForceAtPosition(30 * Vector3.Normalize(head_tr.position - hero_tr.position), head_tr.position);
        }
    }
    void OnTriggerEnter2D(Collider2D her)
    {
        if (her.tag == "hero" && !is_activated)
        {
            is_activated = true;
            StartCoroutine("enlarger");
        }
    }

    IEnumerator enlarger()
    {
        float length = 0;
        while (true)
        {
            // Grows 0.5 per step. At distance 4.2 the ninth step reaches 4.5 and hands over,
            // leaving 4.0 drawn until FixedUpdate stretches it to the current distance.
            length += 0.5f;
            if (length > distance)
            {
                in_range = true;
                StartCoroutine("disabler");
                yield break;
            }
            tongue_tr.localScale = new Vector3(length, 1, 1);
            yield return new WaitForSeconds(0.01f);
        }
    }
    IEnumerator disabler()
    {
        int j = 0;
        hero_body.AddForceAtPosition(500 * Vector3.Normalize(head_tr.position - hero_tr.position), head_tr.position);
        while (true)
        {
            j++;
            // j exceeds 8 only after eight 0.1 s waits, so the hold lasts 0.8 s.
            if (j > 8)
            {
                StartCoroutine("enshorter");
                in_range = false;
                yield break;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
    IEnumerator enshorter()
    {
        while (true)
        {
            if (tongue_tr.localScale.x > 0)
            {
                // Retracts 0.5 every 0.01 s and stops once the width is 0 or less.
                tongue_tr.localScale = new Vector3(tongue_tr.localScale.x - 0.5f, 1, 1);
                yield return new WaitForSeconds(0.01f);
            }
            else yield break;
        }
    }
}
