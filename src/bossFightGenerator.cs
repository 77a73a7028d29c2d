/*
 * Start and Update are both empty, so this component does nothing at runtime.
 */
using UnityEngine;
using DigitalRuby.Pooling;

public class bossFightGenerator : MonoBehaviour 
{
  void Start ()
  {
  }
  void Update ()
  {
  }
}
