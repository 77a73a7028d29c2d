/*
 * Its OnEnable hook is empty, so enabling this component runs nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeBar : MonoBehaviour
{
  void OnEnable()
  {
  }
}
