/*
 * Fades this object's material alpha with repeating invokes. Fading in drives lerpPos up to 1 so
 * alpha falls to 0, and fading out drives it back to 0 so alpha rises to 1, each tick moving by
 * lerpMagic divided by the requested seconds.
 */
using UnityEngine;

public class VideoMasterFadeScript : MonoBehaviour
{
    public float lerpInterval = 0.033f;
    public float lerpMagic = 0.03584f;
    public float startPos;
    public float firstInvokeDelay = 0.00001f;
    private float lerpIncrement;
    private float lerpPos;
    private Material material;

    void Start()
    {
        
        material = GetComponent<Renderer>().material;
        lerpPos = startPos;
    }

    void SetAlpha(float a)
    {
        Color color = material.color;
        color.a = a;
        material.color = color;
    }

	public void FadeInAllVideo(float Incoming) {
	    // With lerpMagic 0.03584 and 2 seconds the step is 0.01792, so from 0 it takes 56 ticks at
	    // 0.033 s, about 1.85 s, to pass 1.
	    lerpIncrement = lerpMagic / Incoming;
	    // Cancels a running fade, so invokes never stack or push lerpPos in opposite directions.
	    CancelInvoke("FadeOutLERP");
	    CancelInvoke("FadeInLERP");
		InvokeRepeating ("FadeInLERP", firstInvokeDelay, lerpInterval);
	}

	public void FadeInLERP ()
	{
	    if (lerpPos < 1) 
	    {
	        lerpPos += lerpIncrement;
	        // Mathf.Lerp clamps its fraction, so overshooting 1 still gives an alpha of exactly 0.
	        SetAlpha (Mathf.Lerp(1,0,lerpPos));
	    } else {
	        CancelInvoke("FadeInLERP");
	    }
	}

	public void FadeOutAllVideo(float Incoming) {
        lerpIncrement = lerpMagic / Incoming;
        CancelInvoke("FadeInLERP");
		InvokeRepeating ("FadeOutLERP", firstInvokeDelay, lerpInterval);
	}

	public void FadeOutLERP ()
	{
	    if (lerpPos > 0) {
	        lerpPos -= lerpIncrement;
	        SetAlpha(Mathf.Lerp(1,0,lerpPos));
	    } else {
	     CancelInvoke ("FadeOutLERP");   
	    }
	}


}
