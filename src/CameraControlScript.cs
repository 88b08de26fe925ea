using UnityEngine;

/// <summary>
/// Holds camera tuning values; Start and Update do nothing.
/// </summary>
public class CameraControlScript : MonoBehaviour
{
    public float SmoothToMain = 2.5f;
    public float SmoothToPlunger = 2.5f;
    public float SmoothToBoardTop = 2.5f;
    public float CameraMoveTime = 1;
    public float smooth = 5.0f;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {

    }

}
