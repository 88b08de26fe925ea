/*
 * Spins the object about its up axis at degreesPerSecond, scaled by frame time.
 */
using UnityEngine;

public class BackGroundRotationScript : MonoBehaviour
{
    public float degreesPerSecond = 1f;

    void Update()
    {
        transform.Rotate(Vector3.up * degreesPerSecond * Time.deltaTime);
    }
}
