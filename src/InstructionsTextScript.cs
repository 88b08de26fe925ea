/*
 * Shows or clears DisplayString in a UI Text that starts empty and takes BigFont and the palette's
 * menu text color when those are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionsTextScript : MonoBehaviour {

    public Font SmallFont;
    public Font BigFont;
    public Font BiggerFont;
    [TextArea]
    public string DisplayString;
    public Text instructionsText;
    public UIPalette palette;

	void Awake ()
	{
	    // Falls back to a Text on the same object; with none, Awake stops and the show and hide
	    // calls do nothing.
	    if (instructionsText == null)
	    {
	        instructionsText = GetComponent<Text>();
	    }

	    if (instructionsText == null)
	    {
	        return;
	    }

	    if (BigFont != null)
	    {
	        instructionsText.font = BigFont;
	    }

	    if (palette != null)
	    {
	        instructionsText.color = palette.menuText;
	    }

	    instructionsText.text = "";

    }

	public void ShowInstructions()
	{
		if (instructionsText != null)
		{
			instructionsText.text = DisplayString;
		}
	}

	public void HideInstructions()
	{
		if (instructionsText != null)
		{
			instructionsText.text = "";
		}
	}
}
