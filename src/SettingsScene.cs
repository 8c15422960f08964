/*
 * Builds the settings screen: languages from ILanguageService appear in a carousel when there are
 * more than three and as flags otherwise. On Android, a dropdown picks the trigger audio stream.
 * SetLanguage and BackToMenu both go through SceneNavigation.OptionOne, the first only after
 * storing the new language.
 */
using UnityEngine;
using UnityEngine.UI;
 
using Zenject;
using AssemblyCSharp;
 
public class SettingsScene : MonoBehaviour {
 
	public GameObject flagPanel;
 
	public GameObject carouselPanel;
 
	Dropdown _dropdown;
 
	ILanguageService _languageService;
 
	[Inject]
	public void Construct(
		ILanguageService languageService
	) {
		_languageService = languageService;
	}
 
	void Start () {
 
		var languages = _languageService.GetAvailableLanguages();
		Debug.Log("Number of languages: " + languages.Count);
		for(int i = 0; i < languages.Count; i++){
			Debug.Log( languages[i] );
		}
			
		if(languages.Count > 3){
			SetUpCarousel();
		}else{
			SetUpNoCarousel();
		}
 
		if(Application.platform == RuntimePlatform.Android){
			SetUpDropdown();
		}else{
			// GameObject.Find only finds active objects, so these must be active in the scene for
			// hiding to work.
			GameObject.Find ("Dropdown").SetActive(false);
			GameObject.Find ("TriggerText").SetActive(false);
		}
		GameObject.Find ("BackText").GetComponent <Text>().text = _languageService.Language.BackButton;
	}
 
	void SetUpCarousel(){
		carouselPanel.SetActive(true);
		flagPanel.SetActive(false);
 
		int startingIndex = 0;
 
		// The carousel starts at the stored language's index, or 0 when it matches none; with
		// duplicates the last match wins.
		string currentLang = Prefs.GetLanguageValue();
 
		var languages = _languageService.GetAvailableLanguages();
 
		string[] langs = new string[languages.Count];
 
		for(int i = 0; i < languages.Count; i++){
			langs[i] = languages[i];
			if(currentLang == langs[i]) startingIndex = i;
		}
 
		LanguageCarousel langCarousel = (LanguageCarousel)FindObjectOfType(typeof(LanguageCarousel));
		langCarousel.BuildsPanels(langs, startingIndex);
	}
 
	void SetUpDropdown(){
		// Expects at least three options; indexes 0, 1 and 2 stand for Emote, Alert and Optimal
		// both here and in DropdownChanged, so the two mappings must change together.
		_dropdown = GameObject.Find ("Dropdown").GetComponent<Dropdown>();
 
		GameObject.Find ("TriggerText").GetComponent <Text>().text = _languageService.Language.TriggerSettings;
 
		//set up dropdown values
		_dropdown.options[0].text = _languageService.Language.TriggerSetting1;
		_dropdown.options[1].text = _languageService.Language.TriggerSetting2;
		_dropdown.options[2].text = _languageService.Language.TriggerSetting3;
 
		//set preference value by index
		switch(AndroidAudioBypass.DroidTriggerStream.GetDroidTriggerStreamValue()){
			// A stored value outside these three leaves the dropdown at its scene default.
			case AndroidAudioBypass.DroidTriggerStreamEnum.Emote:
				_dropdown.value = 0;
				break;
			case AndroidAudioBypass.DroidTriggerStreamEnum.Alert:
				_dropdown.value = 1;
				break;
			case AndroidAudioBypass.DroidTriggerStreamEnum.Optimal:
				_dropdown.value = 2;
				break;
		}
 
		//update the dropdown
		_dropdown.RefreshShownValue();
	}
 
	public void DropdownChanged(){
		Debug.Log("Droid option changed to option: " + _dropdown.value);
		// Indexes above 2 change nothing.
		switch(_dropdown.value){
			case 0:
				AndroidAudioBypass.DroidTriggerStream.SetDroidTriggerStreamValue( AndroidAudioBypass.DroidTriggerStreamEnum.Emote );
				break;
			case 1:
				AndroidAudioBypass.DroidTriggerStream.SetDroidTriggerStreamValue( AndroidAudioBypass.DroidTriggerStreamEnum.Alert );
				break;
			case 2:
				AndroidAudioBypass.DroidTriggerStream.SetDroidTriggerStreamValue( AndroidAudioBypass.DroidTriggerStreamEnum.Optimal );
				break;
		}
	}
 
	void SetUpNoCarousel(){
 
		var languages = _languageService.GetAvailableLanguages();
 
		string[] langs = new string[languages.Count];
 
		for(int i = 0; i < languages.Count; i++){
			langs[i] = languages[i];
		}
 
		// The flag panel's SetUpFlags component gets the language list in service order.
		flagPanel.GetComponent<SetUpFlags>().SetUp(langs);
	}
 
	public void SetLanguage(string lang){
		Debug.Log ("Setting language to " + lang);
 
		// The new language is stored through the service before navigating away.
		_languageService.SetNewLanguage(lang);
 
		var sceneNavigation = (SceneNavigation)FindObjectOfType(typeof(SceneNavigation));
		sceneNavigation.OptionOne();
	}
 
	public void BackToMenu(){
		var sceneNavigation = (SceneNavigation)FindObjectOfType(typeof(SceneNavigation));
		sceneNavigation.OptionOne();
	}
 
}
