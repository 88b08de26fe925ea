/*
 * Spins a particle around its Z axis at a random rate and destroys it after a fixed lifetime.
 */
using UnityEngine;
using System.Collections;

public class TriParticle01Script : MonoBehaviour
{
    public float lifetime = 3.0f;

    public int spinMin = -280;
    public int spinMax = 360;

    private Vector3 RotatDir = Vector3.zero;

    private void Awake()
    {
        // The Z value is in degrees per second. For example, 180 turns the particle half a turn
        // each second, and a negative value spins it the other way.
        RotatDir = new Vector3(0, 0, RandomCompat.RangeInt(spinMin, spinMax));
        StartCoroutine(SelfDestruct());
    }  	

	private void Update () 
    {
        transform.Rotate(RotatDir * Time.deltaTime);
	}

    IEnumerator SelfDestruct()
    {
        yield return new WaitForSeconds(lifetime);
        Destroy(gameObject);
    }
}
