/*
 * Sends every bat in swarm around an endless looping spline at its own local height, each with a
 * random lap time between 6 and 10 seconds.
 */
using UnityEngine;

public class boss_bat_swarm : MonoBehaviour
{
    public GameObject[] swarm;

    Vector3[] circle_path(float y)
    {
        // The path points keep y fixed and swing x between -6 and 6 and z between -3 and 3.
        Vector3[] path = new Vector3[7];
        path[0] = new Vector3(0, y, -3);
        path[1] = new Vector3(-6, y, 0);
        path[2] = new Vector3(0, y, -3);
        path[3] = new Vector3(6, y, 0);
        path[4] = new Vector3(0, y, 3);
        path[5] = new Vector3(-6, y, 0);
        path[6] = new Vector3(0, y, -3);
        return path;
    }


    void Start()
    {
        foreach (var bat in swarm)
        {
            LeanTween.moveSplineLocal(bat, circle_path(bat.transform.localPosition.y), Random.Range(6f, 10f)).setOrientToPath2d(false).setLoopClamp().loopCount = -1;
        }
    }

    void Update()
    {

    }
}
