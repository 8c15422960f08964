/*
 * Loads the first target of the scene's SceneNavigation; without an active one the cast gives null
 * and the OptionOne call throws.
 */
using UnityEngine;

public class FaceAlignmentScene : MonoBehaviour
{
	public void EndScene()
	{
		var sceneNavigation = (SceneNavigation)FindObjectOfType(typeof(SceneNavigation));
		sceneNavigation.OptionOne();
	}
}
