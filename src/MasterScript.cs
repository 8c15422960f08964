using UnityEngine;

/// <summary>
/// Created once at start and kept across scene loads; carries what one scene leaves for the next.
/// </summary>
public class MasterScript : MonoBehaviour
{
	public bool showWarning = true;
	public bool showWobbleWarning = true;
	public string savedVideo;
	public bool RotateNatCam;
	public float faceScale;
	public float faceXPos;
	public float faceYPos;
	public int lastWoofyPos;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
