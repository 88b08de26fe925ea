/*
 * Makes an AudioSource's stereo pan follow this object's x position. The pan is set once on Awake
 * and then every LateUpdate while the source plays.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PannedEmitter : MonoBehaviour
{
	public GameTuning tuning;

	private AudioSource source;

	private void Awake()
	{
		source = GetComponent<AudioSource>();
		StereoPan.Apply(source, tuning, transform.position.x);
	}

	private void LateUpdate()
	{
		if (source.isPlaying)
		{
			StereoPan.Apply(source, tuning, transform.position.x);
		}
	}
}
