/*
 * Plays a prime signal through the headphone route while the button is held and moves to the next
 * scene after release. Update starts and stops two coroutines that share the _signalPlaying and
 * _signalStopping flags, so only one start or stop runs at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
 
using Zenject;
using AssemblyCSharp;
 
public class PrimePumpScene : MonoBehaviour {
 
	public Sprite buttonOff;
	public Sprite buttonOn;
 
	public GameObject digit;
	public GameObject button;
	public GameObject pressText;
	public GameObject release;
 
	Image buttonImage;
 
	SceneNavigation sceneNavigation;
 
	bool nextSceneTriggered;
	bool triggerNextScene;
	bool _signalPlaying;
	bool _signalStopping;
 
	public GameObject iOSAudioPrimeObject;
 
	AndroidAudioBypass.BypassAudioManager _audioManager;
	public GameObject AudioManagerObject;
 
	AndroidAudioBypass.BypassAudioSource _sourcePrime;
	public GameObject AndroidAudioPrimeObject;
 
	public GameObject buttonText;
 
	ILanguageService _languageService;
 
	[Inject]
	public void Construct(
		ILanguageService languageService
	) {
		_languageService = languageService;
	}
 
	void Start () {
		sceneNavigation = (SceneNavigation)FindObjectOfType(typeof(SceneNavigation));
 
		buttonText.GetComponent <Text>().text = _languageService.Language.PrimePumpButton;
 
		buttonImage = button.GetComponent<Image>();
 
		_audioManager = AudioManagerObject.GetComponent<AndroidAudioBypass.BypassAudioManager>();
 
		_sourcePrime = AndroidAudioPrimeObject.GetComponent<AndroidAudioBypass.BypassAudioSource>();
	}
 
	void Update () {
		if(Input.GetMouseButton(0)){
			buttonImage.sprite = buttonOn;
 
			// Start is skipped while a stop is still running, so pressing again during the stop's
			// delays waits for it to finish.
			if(!_signalPlaying && !_signalStopping){
				StartCoroutine(CrSignalPrimeStart());
			}
 
			// Records that a press happened, so the finishing stop may navigate.
			triggerNextScene = true;
		}else{
			buttonImage.sprite = buttonOff;
 
			if(_signalPlaying && !_signalStopping){
				StartCoroutine(CrSignalPrimeStop());
			}
		}
	}
 
	IEnumerator CrSignalPrimeStart(){
		_signalPlaying = true;
		_audioManager.SetSoundHeadphones();
 
		yield return new WaitForSeconds(0.2f);
		// A release during the wait has already run the stop, so the signal must not start after it.
		if(!_signalStopping){
			_sourcePrime.Play();
		}
	}
 
	IEnumerator CrSignalPrimeStop(){
		_signalStopping = true;
		_sourcePrime.Stop();
 
		// From release, at least 1.7 s pass before the speaker route is restored and the flags are
		// cleared.
		yield return new WaitForSeconds(1.5f);
		_audioManager.SetSoundSpeaker();
 
		yield return new WaitForSeconds(0.2f);
 
		_signalPlaying = false;
		_signalStopping = false;
 
		// If the button is held again at this point, navigation waits and Update starts a new
		// signal on the next frame.
		if(triggerNextScene && !Input.GetMouseButton(0)){
			triggerNextScene = false;
			NextScene();
		}
	}
 
	void NextScene(){
		// Keeps OptionOne from being called more than once.
		if(!nextSceneTriggered){
			nextSceneTriggered = true;
			sceneNavigation.OptionOne();
		}
	}
}
