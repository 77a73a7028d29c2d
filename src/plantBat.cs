/*
 * On first enable, waits 5 s, then repeatedly takes pooled object "23" from SpawningPool, sets its
 * box collider to 40×40 and places it at this object, every 4 to 10 s (7 ± 3).
 */
using UnityEngine;
using System.Collections;
using DigitalRuby.Pooling;

public class plantBat : MonoBehaviour {
  bool isActive;

  void OnEnable()
  {
    if (!isActive)
    {
      isActive = true;
      StartCoroutine("SpawnerBat");
    }
  }

  IEnumerator SpawnerBat()
  {
    yield return new WaitForSeconds(5);
    while (true)
    {
      GameObject bat = SpawningPool.CreateFromCache("23");
      bat.GetComponent<BoxCollider2D>().size = new Vector2(40, 40);
      bat.transform.position = gameObject.transform.position;
      yield return new WaitForSeconds(7 + Random.Range(-3f, 3f));
    }
  }
}
