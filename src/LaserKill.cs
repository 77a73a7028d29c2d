/*
 * Lets the hero fire a limited number of laser charges at the nearest enemy. PewPewPew is called
 * from outside. It checks the charges and the cooling flag and picks the closest enemy-tagged
 * collider in range. It then starts Kill to destroy that enemy and draw the beam, and Cooldown to
 * block firing for a while. Update fills the cooldown image while Cooldown holds isFilling. Start
 * must run first: it looks up the hero and image and applies intelligence bonuses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class LaserKill : MonoBehaviour {
  /// <summary>
  /// Both flags start false. Cooldown sets and clears them together: isCooling blocks firing and
  /// isFilling drives the cooldown bar.
  /// </summary>
  bool isCooling, isFilling = false;
  Collider2D[] objectsInRange;
  Transform heroTransform;
  public Transform endTransform, middleTransform, beginTransform;
  GameObject firstEnemyInRange;
  public SpriteRenderer[] spriteRenderers;
  public int startCountСharges;
  int countChargesNOW;
  public float atackRadius;
  public float cooldownTime;
  public AudioSource audio;
  public GameObject coolDownImg;
  public Text countChargesTEXT;
  float cloudCooldownTime, currentCooldown;
  Image img;
  float bonusRadius, bonusDecreaseTime;
  float time;
  public void Start () {
    heroTransform = GameObject.FindGameObjectWithTag ("hero").transform;
    img = coolDownImg.GetComponent<Image> ();
    if (global_value.intelect == 0) {
      countChargesTEXT.text = startCountСharges.ToString ();
      countChargesNOW = startCountСharges;
    } else {
      // The bonus step count is intelect divided by 0.33, rounded by Convert.ToInt32. For intelect
      // 1 that is 3.03, giving 3 steps, so the radius grows by 0.15, cooldownTime shrinks by 0.15
      // and the charges grow by 3.
      bonusRadius = 0.05f * System.Convert.ToInt32 (global_value.intelect / 0.33f);
      bonusDecreaseTime = 0.05f * System.Convert.ToInt32 (global_value.intelect / 0.33f);
      cooldownTime -= bonusDecreaseTime;
      countChargesTEXT.text = (startCountСharges + System.Convert.ToInt32 (global_value.intelect / 0.33f)).ToString ();
      countChargesNOW = startCountСharges + System.Convert.ToInt32 (global_value.intelect / 0.33f);
    }
  }

  void Update () {
    // The fill bar advances only while isFilling is set, and isFilling is set only if charges
    // remain. It stops once currentCooldown reaches cooldownTime, so fillAmount stays at or below 1.
    if (isFilling && currentCooldown < cooldownTime) {
      currentCooldown += Time.deltaTime;
      img.fillAmount = currentCooldown / cooldownTime;
    }
    // In the final fight the radius bonus is cleared every frame, so later shots use only
    // atackRadius.
    if (global_value.isFinalFight) {
      bonusRadius = 0;
    }
  }
  public void PewPewPew () {
    if (countChargesNOW > 0 && !isCooling) {
      int enemiesInRange = 0;
      objectsInRange = Physics2D.OverlapCircleAll (heroTransform.position, atackRadius + bonusRadius);
      // Enemies 30 or more units away are never chosen. Each closer enemy replaces the previous
      // pick, so the loop ends on the nearest one, and enemiesInRange only needs to be nonzero.
      float nearestE = 30;
      for (int i = 0; i < objectsInRange.Length; i++) {
        if (objectsInRange[i].gameObject.tag == "enemy") {
          var dist = Vector3.Magnitude (objectsInRange[i].gameObject.transform.position - heroTransform.position);
          if (dist < nearestE) {
            enemiesInRange++;
            nearestE = dist;
            firstEnemyInRange = objectsInRange[i].gameObject;
          }
        }
      }
      if (enemiesInRange > 0) {
        // A charge is spent only when a target was found; a press with no enemy in range costs
        // nothing.
        StartCoroutine ("Kill", firstEnemyInRange);
        currentCooldown = 0;
        img.fillAmount = 0;
        countChargesNOW -= 1;
        StartCoroutine ("Cooldown");
        countChargesTEXT.text = countChargesNOW.ToString ();
        try {
          audio.Play ();
        } catch { }
      }
    }
  }
  IEnumerator Kill (GameObject target) {
    // Each enemy kind is matched by its object name, with or without the (Clone) suffix, and is
    // told to die through its own AI component. Unlisted names still get the beam.
    if (target.name == "bat" || target.name == "bat(Clone)") {
      target.GetComponent<bat_AI> ().drop_bat ();
    }
    if (target.name == "ghost" || target.name == "ghost(Clone)") {
      target.GetComponent<ghost_AI> ().destroyGhost ();
    }
    if (target.name == "BOOMbat" || target.name == "BOOMbat(Clone)") {
      target.GetComponent<BOOMbatAI> ().StartCoroutine ("killBATusingLASERKIL");
    }
    if (target.name == "StoneTurret" || target.name == "StoneTurret(Clone)") {
      target.GetComponent<shoot_AI> ().StartCoroutine ("DestroyTurret");
    }
    if (target.name == "LaserTurret" || target.name == "LaserTurret(Clone)") {
      target.GetComponent<shoot_AI> ().StartCoroutine ("DestroyTurret");
    }
    if (target.name == "drone" || target.name == "drone(Clone)") {
      target.GetComponent<drone_AI> ().dieDrone ();
    }
    if (target.name == "TeslaSpider" || target.name == "TeslaSpider(Clone)") {
      target.GetComponent<Spider_AI> ().stopPursuit ();
    }
    if (target.name == "bat_of_Boss" || target.name == "bat_of_Boss(Clone)") {
      target.GetComponent<batAI_Boss> ().drop_bat ();
    }
    if (target.name == "droneFINALFIGHT" || target.name == "droneFINALFIGHT(Clone)") {
      target.GetComponent<drone_AI_finalFight> ().dieDrone ();
    }
    if (target.name == "ricochet turret" || target.name == "ricochet turret(Clone)") {
      target.GetComponent<ricochetTurrret_AI> ().StartCoroutine ("Laserkilled");
    }
    spriteRenderers[0].enabled = true;
    spriteRenderers[1].enabled = true;
    spriteRenderers[2].enabled = true;
    // The beam is redrawn ten times about 0.01 seconds apart, recomputing each pass so it follows
    // a moving target. Vector2.Angle returns 0 to 180, so the sign comes from whether the laser
    // sits above the target. The caps get -1/distance to cancel the parent stretch.
    for (int i = 0; i < 10; i++) {
      float distance = Vector2.Distance (target.transform.position, gameObject.transform.position);
      float angle = Vector2.Angle (target.transform.position - transform.position, Vector2.left);
      transform.eulerAngles = new Vector3 (0, 0, gameObject.transform.position.y > target.transform.position.y ? angle : -angle);
      transform.localScale = new Vector3 (distance, 1, 1);
      beginTransform.localScale = new Vector3 (-1 / distance, 1, 1);
      endTransform.localScale = new Vector3 (-1 / distance, 1, 1);
      yield return new WaitForSeconds (0.01f);
    }
    spriteRenderers[0].enabled = false;
    spriteRenderers[1].enabled = false;
    spriteRenderers[2].enabled = false;
  }
  IEnumerator Cooldown () {
    if (countChargesNOW > 0) {
      isFilling = true;
    }
    isCooling = true;
    // Firing stays blocked for cooldownTime minus 1.3 seconds; with cooldownTime 3 that is 1.7
    // seconds.
    yield return new WaitForSeconds (cooldownTime - 1.3f);
    isCooling = false;
    isFilling = false;
  }
}
