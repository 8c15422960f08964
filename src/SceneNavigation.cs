using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One in each scene; the scene names are set per scene in the inspector.
/// </summary>
public class SceneNavigation : MonoBehaviour
{
	public string sceneOne;
	public string sceneTwo;
	public string sceneFour;

	public void OptionOne()
	{
		SceneManager.LoadScene(sceneOne);
	}

	public void OptionTwo()
	{
		SceneManager.LoadScene(sceneTwo);
	}

	public void OptionFour()
	{
		SceneManager.LoadScene(sceneFour);
	}
}
