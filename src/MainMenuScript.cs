/*
 * Slides the main-menu titles and the instructions page between on-screen and off-screen anchors
 * with repeated invoked steps, and starts the menu song. Opening instructions moves the titles out
 * while the instructions move in, and closing does the reverse. Each pair shares one interpolation
 * position, where 0 is on-screen and 1 is off-screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{
    /// <summary>
    /// Titles step by 0.008 per call, so a full slide takes 125 calls. At a 0.01 s interval that is
    /// about 1.25 s.
    /// </summary>
    public float Lerp01Interval = 0.01f;
    public float Lerp01Increment = 0.008f;

    /// <summary>
    /// Instructions also tick at Lerp01Interval but step by 0.01, so they finish after 100 calls,
    /// before the titles.
    /// </summary>
    public float Lerp02Increment = 0.01f;

    public Transform MainScreenTitlesParent;
    public Transform MainTitlesOnScreenPos;
    public Transform MainTitlesOffScreenPos;

    public Transform InstructionsPageParent;
    public Transform InstructionsOnScreenPos;
    public Transform InstructionsOffScreenPos;

    public MusicPlayerScript MusicPlayerScript;
    public int menuSongIndex = 2;
    public InstructionsTextScript InstructionsTextScript;
    public int HideInstructionsFlag;

    public float invokeStartDelay = 0.00001f;

    /// <summary>
    /// Instructions start at 1, meaning off-screen. The titles' position starts at 0, meaning
    /// on-screen.
    /// </summary>
    private float LERP02Pos = 1;
    private float LERP01Pos;

    void Awake()
    {
        this.MusicPlayerScript.PlaySong(menuSongIndex);
    }

    public void MoveMainTitlesOffScreen()
    {
        // Methods are invoked by name, so renaming them breaks these strings. A slide-back still
        // running is cancelled first, so the opposite steps do not undo each other.
        CancelInvoke("MoveMainTitlesOnScreenLERP");
        CancelInvoke("MoveInstructionsOffScreenLERP");
        // Clearing the flag lets the next slide-out call HideInstructions again, even if the last
        // one was cancelled halfway.
        HideInstructionsFlag = 0;
        InvokeRepeating("MoveMainTitlesOffScreenLERP", invokeStartDelay, Lerp01Interval);
        InvokeRepeating("MoveInstructionsOnScreenLERP", invokeStartDelay, Lerp01Interval);
    }

    public void MoveMainTitlesOnScreen()
    {
        CancelInvoke("MoveMainTitlesOffScreenLERP");
        CancelInvoke("MoveInstructionsOnScreenLERP");
        InvokeRepeating("MoveMainTitlesOnScreenLERP", invokeStartDelay, Lerp01Interval);
        InvokeRepeating("MoveInstructionsOffScreenLERP", invokeStartDelay, Lerp01Interval);
    }

    public void MoveMainTitlesOnScreenLERP()
    {
        LERP01Pos -= Lerp01Increment;
        (MainScreenTitlesParent).transform.position = Vector3.Lerp(MainTitlesOnScreenPos.transform.position, MainTitlesOffScreenPos.transform.position, LERP01Pos);
        if (LERP01Pos <= 0)
        {
            CancelInvoke("MoveMainTitlesOnScreenLERP");
        }
    }

    public void MoveMainTitlesOffScreenLERP()
    {
        LERP01Pos += Lerp01Increment;

        (MainScreenTitlesParent).transform.position = Vector3.Lerp(MainTitlesOnScreenPos.transform.position, MainTitlesOffScreenPos.transform.position, LERP01Pos);
        
        if (LERP01Pos >= 1) 
        {
            CancelInvoke("MoveMainTitlesOffScreenLERP");
        }
    }

    public void MoveInstructionsOnScreenLERP()
    {
        LERP02Pos -= Lerp02Increment;
        (InstructionsPageParent).transform.position = Vector3.Lerp(InstructionsOnScreenPos.transform.position, InstructionsOffScreenPos.transform.position, LERP02Pos);
        if (LERP02Pos <= 0)
        {
            // The instruction text is shown only once the page has fully arrived.
            this.InstructionsTextScript.ShowInstructions();
            CancelInvoke("MoveInstructionsOnScreenLERP");
        }
    }

    public void MoveInstructionsOffScreenLERP()
    {
        // The flag makes HideInstructions run once per slide-out. It is reset when the slide
        // finishes or a slide-away cancels it.
        if (HideInstructionsFlag == 0) 
        {
            this.InstructionsTextScript.HideInstructions();
            HideInstructionsFlag = 1;
        }

        LERP02Pos += Lerp02Increment;
        (InstructionsPageParent).transform.position = Vector3.Lerp(InstructionsOnScreenPos.transform.position, InstructionsOffScreenPos.transform.position, LERP02Pos);
        
        if (LERP02Pos >= 1) 
        {
            CancelInvoke("MoveInstructionsOffScreenLERP");
            HideInstructionsFlag = 0;
        }
    }
}
