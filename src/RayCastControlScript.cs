/*
 * Runs the main menu. It fades video and audio in on Awake, and on each left click inside the main
 * camera's view it raycasts into the scene and acts on the name of the object hit. The difficulty
 * boxes start the game, and the other two names move the menu titles off or back on screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class RayCastControlScript : MonoBehaviour
{
	public MainMenuScript MainMenuScript;
    public VideoMasterFadeScript VideoMasterFadeScript;
    public AudioMasterFadeScript AudioMasterFadeScript;
    public float fadeSeconds = 2;
    public float loadDelaySeconds = 2;
    public int gameSceneIndex = 1;
    private bool LeavingLevel;

	// Use this for initialization
    void Awake ()
    {
        VideoMasterFadeScript.FadeInAllVideo(fadeSeconds);
        AudioMasterFadeScript.FadeInAllAudio(fadeSeconds);
    }
	
	// Update is called once per frame
	void Update ()
	{
	    Camera camera = Camera.main;
	    
	    if (Input.GetMouseButtonDown(0)
	        && camera.pixelRect.Contains(Input.mousePosition))
	    {


	        Ray screenPointRay = camera.ScreenPointToRay(Input.mousePosition);
	        RaycastHit hit;
	        bool castResult = Physics.Raycast(screenPointRay, out hit, Mathf.Infinity);

	        if (!castResult)
	        {
	            return;
	        }

			string go_name = hit.collider.gameObject.name;
			if (go_name == "BoxColliderEasy") {
				StartGame(1);
			} else if (go_name == "BoxColliderMedium") {
				StartGame(2);
			} else if (go_name == "BoxColliderHard") {
				StartGame(3);
			} else if (go_name == "BoxColliderInstructions") {
				MainMenuScript.MoveMainTitlesOffScreen();
			} else if (go_name == "GoBackDisplay") {
				MainMenuScript.MoveMainTitlesOnScreen();
			}
	    }
	}

	private void StartGame(int difficulty){
	    if (LeavingLevel)
	    {
	        return;
	    }

	    // Set first so that further clicks during the fade cannot schedule more loads.
	    LeavingLevel = true;
	    Invoke("DelayedGameLoad",loadDelaySeconds);
		// Invoke only schedules the load, so this difficulty is saved before DelayedGameLoad runs.
		PlayerPrefs.SetInt("CurrentDifficultyLevel",difficulty);
		VideoMasterFadeScript.FadeOutAllVideo (fadeSeconds);
		AudioMasterFadeScript.FadeOutAllAudio (fadeSeconds);
	}

	/// <summary>
	/// Called by name through Invoke, so renaming it breaks the delayed load.
	/// </summary>
	public void DelayedGameLoad()
	{
		SceneManager.LoadScene(gameSceneIndex);
	}
}
