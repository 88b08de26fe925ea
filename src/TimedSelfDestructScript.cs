/*
 * Destroys its GameObject TimeToDestruction seconds after Start, measured in scaled game time.
 */
using System.Collections;
using UnityEngine;

public class TimedSelfDestructScript : MonoBehaviour
{
	public float TimeToDestruction = 1f;

	private void Start()
	{
		StartCoroutine(SelfDestruct());
	}

	private IEnumerator SelfDestruct()
	{
		yield return new WaitForSeconds(TimeToDestruction);
		Destroy(gameObject);
	}
}
