/*
 * Fills the wee play and continue buttons, and their shadow copies, with the current language's
 * labels when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;
 
using Zenject;
using AssemblyCSharp;
 
public class WeePlayScene : MonoBehaviour {
 
	public GameObject weePlayText;
	public GameObject continueText;
	public GameObject weePlayShadow;
	public GameObject continueShadow;
 
	ILanguageService _languageService;
 
	[Inject]
	public void Construct(
		ILanguageService languageService
	) {
		_languageService = languageService;
	}
 
	void Start () {
		weePlayText.GetComponent <Text>().text = _languageService.Language.WeePlayButton;
		continueText.GetComponent <Text>().text = _languageService.Language.ContinueButton;
 
		weePlayShadow.GetComponent <Text>().text = _languageService.Language.WeePlayButton;
		continueShadow.GetComponent <Text>().text = _languageService.Language.ContinueButton;
	}
 
}
