/*
 * Shifts each background plane down from its starting local position by its speed times the
 * camera's height above the third level's start.
 */
using UnityEngine;

public class background3lvl : MonoBehaviour
{
    public Transform[] planesTransform;
    public float[] moveSpeeds;

    Transform camTransform;

    /// <summary>
    /// With 12 slots, planesTransform may hold at most 12 planes.
    /// </summary>
    Vector3[] startPositions = new Vector3[12];

    void Start ()
    {
        camTransform = Camera.main.transform;
        for (int i = 0; i < planesTransform.Length; i++)
        {
            startPositions[i] = planesTransform[i].localPosition;
        }
    }    

    void Update () {
        for (int i = 0; i < planesTransform.Length; i++)
        {
            planesTransform[i].localPosition = startPositions[i] - new Vector3(0, moveSpeeds[i] * (camTransform.position.y - global_value.levelBeginings[2]), 0);
        }
    }
}
