/*
 * Colour asset shared by UI scripts. ReStartOptionsScript colours button faces and labels from it,
 * and ScoreObjectScript uses hudText.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Lunar Crisis/UI Palette", fileName = "UIPalette")]
public class UIPalette : ScriptableObject
{
	public Color hudText;
	public Color menuText;
	public Color buttonLabel;
	public Color buttonLabelHover;
	public Color buttonLabelPressed;
	public Color buttonFace;
	public Color buttonFaceHover;
	public Color buttonFacePressed;
	public Color letterboxBar;
}
