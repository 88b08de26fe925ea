/*
 * Sets the object's world z to the z field on Awake, keeping x and y.
 */
using UnityEngine;

public class moveToZ25AtAwake : MonoBehaviour
{
	public float z = 20f;

	private void Awake()
	{
		Vector3 position = transform.position;
		position.z = z;
		transform.position = position;
	}
}
