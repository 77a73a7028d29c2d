/*
 * Starts loading scene build index 1 asynchronously as soon as the component starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PreLoadScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
        SceneManager.LoadSceneAsync(1);
    }
}
