/*
 * Routes player input by mode. In Game mode, a click inside the camera's view that is not over UI
 * raycasts into the scene and hits every IShootable on a collider tagged SpaceRock. In Restart
 * mode, the restart screen is spawned once. Escape opens a pause screen only in Game mode and,
 * when already paused, closes it through its UnPause. WeAreUnPaused clears the pause state, and
 * the director switches modes through GameIsRunning, SetTouchToRestart and DetectionOff.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchControlScript : MonoBehaviour, ITouchControl
{
	private enum Mode
	{
		Off = 1,
		Game,
		Restart
	}

	public GameObject MCP;
	public GameObject PauseScreenPrefab;
	public GameObject RestartScreenPrefab;
	public bool IsGameRunning;

	private Mode touchMode = Mode.Off;
	private bool AreWePaused;
	private bool ReStartScreenDrawn;
	private IGameDirector director;
	private GameTuning tuning;
	private Camera cam;
	private PauseScreenScript activePause;

	private void Awake()
	{
		MCP = GameObject.Find("MCP");
		director = MCP.GetComponent<IGameDirector>();
		tuning = director.Tuning;
		cam = Camera.main;
		touchMode = Mode.Off;
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			EscapePressed();
		}

		switch (touchMode)
		{
			case Mode.Game:
				// Clicks are ignored while paused, even though the mode stays Game.
				if (Input.GetMouseButtonDown(0) && !AreWePaused)
				{
					Vector3 mousePos = Input.mousePosition;
					Rect pixelRect = cam.pixelRect;
					if (pixelRect.Contains(mousePos)
					    && !(EventSystem.current != null && EventSystem.current.IsPointerOverGameObject()))
					{
						Ray ray = cam.ScreenPointToRay(mousePos);
						RaycastHit hit;
						if (Physics.Raycast(ray, out hit, tuning.touchRaycastRange)
						    && hit.collider.CompareTag("SpaceRock"))
						{
							// GetComponents returns every implementer on that object, so each one
							// receives the hit.
							foreach (IShootable shootable in hit.collider.GetComponents<IShootable>())
							{
								shootable.YouHaveBeenHit();
							}
						}
					}
				}
				break;
			case Mode.Restart:
				if (!ReStartScreenDrawn)
				{
					Instantiate(RestartScreenPrefab, transform.position, transform.rotation);
					ReStartScreenDrawn = true;
				}
				break;
		}
	}

	public void GameIsRunning()
	{
		touchMode = Mode.Game;
		// Clearing the flag lets the next switch to Restart draw a fresh restart screen.
		ReStartScreenDrawn = false;
	}

	public void SetTouchToRestart()
	{
		touchMode = Mode.Restart;
	}

	public void DetectionOff()
	{
		touchMode = Mode.Off;
	}

	public void WeAreUnPaused()
	{
		AreWePaused = false;
		activePause = null;
	}

	public void EscapePressed()
	{
		if (AreWePaused)
		{
			if (activePause != null)
			{
				activePause.UnPause();
			}
		}
		else
		{
			PauseGame();
		}
	}

	public void PauseGame()
	{
		// The AreWePaused check keeps a second pause screen from stacking on the first.
		if (touchMode == Mode.Game && !AreWePaused)
		{
			GameObject pauseScreen = Instantiate(
				PauseScreenPrefab,
				tuning.pauseScreenSpawnPosition,
				Quaternion.identity);

			activePause = pauseScreen.GetComponent<PauseScreenScript>();
			AreWePaused = true;
		}
	}
}
