/*
 * After a win, releases YSNJerRB from its joint so it floats upward while the hero is pushed up,
 * then reloads scene 0 with the credits panel requested. OnEnable starts both coroutines, and
 * CreditsChecker ends both through StopAllCoroutines once the hero passes y 3530.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class AfterWinScript : MonoBehaviour
{
  public Rigidbody2D YSNJerRB;
  public Rigidbody2D heroRB;
  public FixedJoint2D YSNJerFJ;
  public GameObject rope;
  public Transform heroTransform;
  void OnEnable()
  {
    StartCoroutine("ReleaseAndFloat");
    StartCoroutine("CreditsChecker");
  }
  IEnumerator ReleaseAndFloat()
  {
    yield return new WaitForSeconds(1.5f);
    rope.SetActive(false);
    yield return new WaitForSeconds(0.3f);
    yield return new WaitForSeconds(0.3f);
    yield return new WaitForSeconds(0.3f);
    YSNJerFJ.enabled = false;
    YSNJerRB.gravityScale = -0.3f;
    yield return new WaitForSeconds(0.4f);
    while (true)
    {
      // Every 0.033 s this adds 0.01 upward and 0.015 toward x = 0, so the hero drifts back to the
      // centre while climbing.
      heroRB.velocity += new Vector2(heroRB.gameObject.transform.position.x < 0 ? 0.015f: -0.015f, 0.01f);
      yield return new WaitForSeconds(0.033f);
    }
  }
  IEnumerator CreditsChecker()
  {
    while (true)
    {
      if (heroTransform.position.y > 3530)
      {
        StopAllCoroutines();
        gotoCreditsPanel();
      }
      yield return new WaitForSeconds(0.1f);
    }
  }
  public void gotoCreditsPanel()
  {
    SceneManager.LoadScene(0);
    global_value.isOpenCreditsPanel = true;
  }
}
