using UnityEngine;
using UnityEngine.SceneManagement;

public class load : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Loads the scene at build index 2 as soon as this object starts.
        SceneManager.LoadSceneAsync(2);
    }
}
