/*
 * Runs the menu screen. Start fills the warning text from the injected language service, then
 * either shows a one-time warning or goes straight to the menu buttons. The warning flag sits on a
 * MasterScript found in the scene and is cleared once shown. Button presses choose between two
 * SceneNavigation options.
 */
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class MenuScene : MonoBehaviour
{
	public GameObject warning;
	public GameObject dismissWarning;
	public GameObject woofy;
	public GameObject playButton;
	public GameObject settingsButton;
	public GameObject warningText;
	public GameObject warningShadow;
	private MasterScript masterScript;

    private SceneNavigation sceneNavigation;
	private int nextScene;

    private ILanguageService _languageService;

    /// <summary>
    /// Start and DismissWarning both read _languageService, so injection must run before either.
    /// </summary>
    [Inject]
	public void Construct(ILanguageService languageService)
    {
        _languageService = languageService;
    }

	void Start ()
	{  
        warningText.GetComponentInChildren<Text> ().text = _languageService.Language.WarningText;
        warningShadow.GetComponentInChildren<Text>().text = _languageService.Language.WarningText;


        masterScript = (MasterScript)FindObjectOfType(typeof(MasterScript));

		// If no MasterScript is found, the warning is skipped and the buttons appear at once.
		if (masterScript != null) {
			if (masterScript.showWarning) {
				masterScript.showWarning = false;
				warning.SetActive (true);
				dismissWarning.SetActive (true);
			} else {

				DismissWarning ();
			}
		} else {
			DismissWarning ();
		}

		sceneNavigation = (SceneNavigation)FindObjectOfType(typeof(SceneNavigation));
        FileHelpers.CleanUpMoviesFiles();
    }

	public void DismissWarning()
	{

		warning.SetActive (false);
		dismissWarning.SetActive (false);
		playButton.SetActive (true);
		settingsButton.SetActive (true);

        playButton.GetComponentInChildren<Text>().text = _languageService.Language.PlayButton;
        settingsButton.GetComponentInChildren<Text>().text = _languageService.Language.SettingsButton;

       

        // SendMessage runs any PopUp method on woofy's components.
        woofy.SendMessage ("PopUp");

	}

	public void ButtonPressed(int buttonNo)
	{

	
			nextScene = buttonNo;
		
		NavigateToNextScene ();
	}

	private void NavigateToNextScene ()
	{
		// Button 1 destroys "RunAmok(Clone)" before OptionOne. Any other number keeps it alive
		// across the scene load before OptionTwo.
		if (nextScene == 1) {
			Destroy(GameObject.Find("RunAmok(Clone)"));
			sceneNavigation.OptionOne ();
		} else {
			DontDestroyOnLoad(GameObject.Find("RunAmok(Clone)"));
			sceneNavigation.OptionTwo ();
		}

	}
}
