/*
 * On first enable, waits 15 s, then instantiates the drone prefab at this object's position and
 * rotation every 4 to 10 s, that is, 7 plus a random value from −3 to 3.
 */
using UnityEngine;
using System.Collections;
using DigitalRuby.Pooling;

public class plantDrone : MonoBehaviour 
{
  bool isActive;
  public GameObject drone;

  void OnEnable()
  {
    if (!isActive)
    {
      isActive = true;
      StartCoroutine("SpawnerDrone");
    }
  }

  IEnumerator SpawnerDrone()
  {
    yield return new WaitForSeconds(15);
    while (true)
    {
      Instantiate(drone, gameObject.transform.position, gameObject.transform.rotation);
      yield return new WaitForSeconds(7 + Random.Range(-3f, 3f));
    }
  }
}
