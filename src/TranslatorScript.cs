/*
 * Holds English and Russian notes for three note sets and reads the stored isLanguage preference,
 * comparing it with Russian and notRussian.
 */
using UnityEngine;

public class TranslatorScript : MonoBehaviour {

  
  public string[] notesHywerENG;
  public string[] notesIriENG;
  public string[] notesWegENG;

  public string[] notesHywerRU;
  public string[] notesIriRU;
  public string[] notesWegRU;

  public void setLanguage()
  {
    string lan = PlayerPrefs.GetString("isLanguage");
    if(lan == "Russian")
    {

    }
    if (lan == "notRussian")
    {

    }
  }

}
