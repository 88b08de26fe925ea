/*
 * Spins the object about its local y axis at RotationSpeed degrees per second.
 */
using UnityEngine;

public class SimpleRotation : MonoBehaviour
{
	public float RotationSpeed = 5f;

	private void Update()
	{
		transform.Rotate(0f, RotationSpeed * Time.deltaTime, 0f);
	}
}
