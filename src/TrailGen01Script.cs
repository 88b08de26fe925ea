using UnityEngine;

public class TrailGen01Script : MonoBehaviour
{
    public GameObject ParticleTrailPrefab;

    private void Awake() { }

    public void CreateTrailObject() 
    {
        GameObject TrailClone;
        // The clone is not kept here. Whatever removes it has to live on the prefab.
        TrailClone = Instantiate(ParticleTrailPrefab, this.transform.position, this.transform.rotation) as GameObject;
    }
}
