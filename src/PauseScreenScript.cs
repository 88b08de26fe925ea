/*
 * Shows the pause screen as soon as it is created: it saves and mutes the master volume, freezes
 * game time and styles its buttons from an optional palette. Resume restores the volume, time and
 * touch input, then destroys the pause object. Main Menu restores time and loads the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PauseScreenScript : MonoBehaviour
{
    public GameObject TouchControlObject;
    public GameObject MainCamera;
    public int mainMenuSceneIndex = 0;

    public float fallbackMasterVolume = 0.8f;

    public AudioListener CameraListener;

    public float StartingAudioLevel;

    public Button resumeButton;
    public Button mainMenuButton;
    public UIPalette palette;

    public Text titleText;
    public Image titleBackdrop;

    private ITouchControl touch;

    private void Awake()
    {
        TouchControlObject = GameObject.Find("TouchControl");
        if (TouchControlObject != null)
        {
            touch = TouchControlObject.GetComponent<ITouchControl>();
        }

        MainCamera = GameObject.Find("Main Camera");
        if (MainCamera != null)
        {
            CameraListener = MainCamera.GetComponent<AudioListener>();
        }

        // The volume is saved before muting so UnPause can restore the exact level the player had.
        StartingAudioLevel = AudioListener.volume;
        AudioListener.volume = 0;

        // A time scale of 0 stops scaled time, so WaitForSeconds-based game coroutines also hold
        // still while paused.
        Time.timeScale = 0;

        if (titleBackdrop != null && palette != null)
        {
            titleBackdrop.color = palette.buttonFace;
        }

        if (titleText != null && palette != null)
        {
            titleText.color = palette.menuText;
            Outline titleOutline = titleText.GetComponent<Outline>();
            if (titleOutline != null)
            {
                titleOutline.effectColor = palette.letterboxBar;
            }
        }

        SetupButton(resumeButton, UnPause);
        SetupButton(mainMenuButton, GoToMainMenu);
    }

    public void UnPause()
    {
        AudioListener.volume = StartingAudioLevel;
        Time.timeScale = 1;
        if (touch != null)
        {
            touch.WeAreUnPaused();
        }
        Destroy(this.gameObject);
    }

    public void GoToMainMenu()
    {
        // Time.timeScale persists across scene loads, so it is reset here, or the menu would start
        // frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene(mainMenuSceneIndex);
    }

    private void SetupButton(Button b, UnityEngine.Events.UnityAction action)
    {
        if (b == null) { return; }

        // The click handler is added before the palette check, so buttons still work without a
        // palette; only the styling is skipped.
        b.onClick.AddListener(action);
        if (palette == null) { return; }

        ColorBlock cb = b.colors;
        cb.normalColor = palette.buttonFace;
        cb.highlightedColor = palette.buttonFaceHover;
        cb.selectedColor = palette.buttonFaceHover;
        cb.pressedColor = palette.buttonFacePressed;
        b.colors = cb;

        Text label = b.GetComponentInChildren<Text>(true);
        if (label == null) { return; }
        label.color = palette.buttonLabel;

        // Button color tints affect only the background graphic. These trigger entries recolor the
        // text label to follow hover, leave, press and release.
        EventTrigger trigger = b.gameObject.GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = b.gameObject.AddComponent<EventTrigger>();
        }
        AddLabelColor(trigger, EventTriggerType.PointerEnter, label, palette.buttonLabelHover);
        AddLabelColor(trigger, EventTriggerType.PointerExit, label, palette.buttonLabel);
        AddLabelColor(trigger, EventTriggerType.PointerDown, label, palette.buttonLabelPressed);
        AddLabelColor(trigger, EventTriggerType.PointerUp, label, palette.buttonLabelHover);
    }

    private static void AddLabelColor(EventTrigger trigger, EventTriggerType type, Text label, Color c)
    {
        EventTrigger.Entry e = new EventTrigger.Entry();
        e.eventID = type;
        // Each entry captures its own label and color. The null check covers a label destroyed
        // after setup.
        e.callback.AddListener((_) => { if (label != null) label.color = c; });
        trigger.triggers.Add(e);
    }
}
