/*
 * Spawns a copy of the trail prefab at this object's position and rotation whenever
 * CreateTrailObject is called.
 */
using UnityEngine;

public class TrailGen01Script : MonoBehaviour
{
    public GameObject ParticleTrailPrefab;

    private void Awake() { }

    public void CreateTrailObject() 
    {
        Instantiate(ParticleTrailPrefab, this.transform.position, this.transform.rotation);
    }
}
