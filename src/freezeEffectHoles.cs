/*
 * Freezes the hero for 7 s through herojump_script.freeze_hero, but only the first time the hero
 * enters the trigger after each enable.
 */
using UnityEngine;
using DigitalRuby.Pooling;

public class freezeEffectHoles : MonoBehaviour {

    private herojump_script heroJump;
    private Transform heroTransform;
    private bool isActive = true;

    void OnEnable()
    {
        heroTransform = GameObject.FindGameObjectWithTag("hero").transform;
        heroJump = heroTransform.gameObject.GetComponent<herojump_script>();
        isActive = true;
    }
    void OnTriggerEnter2D(Collider2D her)
    {
        if (her.gameObject.tag == "hero" && isActive)
        {
            isActive = false;
            heroJump.freeze_hero(7f);
        }
    }
}
