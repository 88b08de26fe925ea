/*
 * Fades the global AudioListener volume between silence and fadeTargetVolume with coroutines, and
 * starts silent from Awake. A fade-out sets a flag that ends any fade-in loop still running, so
 * the two never fight over the volume.
 */
using System.Collections;
using UnityEngine;

public class AudioMasterFadeScript : MonoBehaviour
{
    public AudioListener MasterListener;
    public float fadeTargetVolume = 0.58f;
    /// <summary>
    /// Set by a fade-out and not cleared here, so any later fade-in loop exits before its first
    /// step.
    /// </summary>
    private bool FadeOutInProgress;

    void Awake()
    {
        AudioListener.volume = 0;
    }

    public void FadeInAllAudio(float timer)
    {
        StartCoroutine(FadeInRoutine(timer));
    }

    public void FadeOutAllAudio(float timer)
    {
        StartCoroutine(FadeOutRoutine(timer));
    }


    IEnumerator FadeInRoutine(float timer)
    {
        float i = 0;
        // With timer 2, step is 0.5, so i passes 1 after about two seconds of smoothed frame time.
        float step = 1/timer;
        while (i <= 1f && !FadeOutInProgress)
        {
            i += step * Time.smoothDeltaTime;
            AudioListener.volume = Mathf.Lerp(0,fadeTargetVolume,i);
            yield return null;
        }

    }

    IEnumerator FadeOutRoutine(float timer)
    {
        FadeOutInProgress = true;
        float i = 0;
        float step = 1/timer;
        while (i <= 1f)
        {
            i += step * Time.smoothDeltaTime;
            AudioListener.volume = Mathf.Lerp(fadeTargetVolume,0,i);
            yield return null;
        }

    }
}
