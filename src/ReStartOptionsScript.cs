using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Menu shown when a run ends or is paused. It finds "TouchControl" and "MCP" by name in Awake, so
/// both must exist in the scene when this menu is spawned.
/// </summary>
public class ReStartOptionsScript : MonoBehaviour
{
	public GameObject TouchControlObject;
	public GameObject MCP;

	public Button restartButton;
	public Button mainMenuButton;
	public Button continueButton;

	public UIPalette palette;
	public int mainMenuSceneIndex;

	private IGameDirector director;

	private void Awake()
	{
		TouchControlObject = GameObject.Find("TouchControl");
		MCP = GameObject.Find("MCP");
		if (MCP != null)
		{
			// Stays null when MCP is missing, and then Restart and Continue only close this menu.
			director = MCP.GetComponent<IGameDirector>();
		}

		SetupButton(restartButton, OnRestart);
		SetupButton(mainMenuButton, OnMainMenu);
		SetupButton(continueButton, OnContinue);
	}

	private void OnRestart()
	{
		if (director != null)
		{
			director.DelayedGameStart();
		}
		// The menu removes itself after handing off, so each spawn handles one choice.
		Destroy(gameObject);
	}

	private void OnMainMenu()
	{
		SceneManager.LoadScene(mainMenuSceneIndex);
	}

	private void OnContinue()
	{
		if (director != null)
		{
			director.ContinueGame();
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// Colors a button's fill AND its child Text label (Unity buttons draw the
	/// Image for the fill and Text for the label separately, so you have to set
	/// both). The Text child is the one UI.Text component on the button; the
	/// EventTrigger on the button handles hover/press colors.
	/// </summary>
	private void SetupButton(Button b, UnityEngine.Events.UnityAction action)
	{
		if (b == null)
		{
			return;
		}
		// The listener is attached before the palette check, so a button still works when no
		// palette is set.
		b.onClick.AddListener(action);

		if (palette == null)
		{
			return;
		}

		ColorBlock cb = b.colors;
		cb.normalColor = palette.buttonFace;
		cb.highlightedColor = palette.buttonFaceHover;
		cb.selectedColor = palette.buttonFaceHover;
		cb.pressedColor = palette.buttonFacePressed;
		b.colors = cb;

		// Passing true also finds a label on an inactive child.
		Text label = b.GetComponentInChildren<Text>(true);
		if (label == null)
		{
			return;
		}
		label.color = palette.buttonLabel;

		// Reuses an existing trigger, but the entries below are appended each time, so calling
		// this twice on one button stacks duplicate label handlers.
		EventTrigger t = b.gameObject.GetComponent<EventTrigger>();
		if (t == null)
		{
			t = b.gameObject.AddComponent<EventTrigger>();
		}

		AddLabelColor(t, EventTriggerType.PointerEnter, label, palette.buttonLabelHover);
		AddLabelColor(t, EventTriggerType.PointerExit, label, palette.buttonLabel);
		AddLabelColor(t, EventTriggerType.PointerDown, label, palette.buttonLabelPressed);
		// On release the label goes back to the hover color, because the pointer is still over the
		// button.
		AddLabelColor(t, EventTriggerType.PointerUp, label, palette.buttonLabelHover);
	}

	private static void AddLabelColor(EventTrigger trigger, EventTriggerType type, Text label, Color c)
	{
		EventTrigger.Entry e = new EventTrigger.Entry();
		e.eventID = type;
		// The closure captures the label, and the null check covers a label destroyed before the
		// event fires.
		e.callback.AddListener(_ =>
		{
			if (label != null)
			{
				label.color = c;
			}
		});
		trigger.triggers.Add(e);
	}
}
