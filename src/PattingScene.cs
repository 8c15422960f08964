/*
 * Runs the patting prompt: the dog pops up and barks once per requested pat while the count and
 * its singular or plural wording are shown. After the last bark, the prompt objects are destroyed
 * and CamRecord takes over. Start sets the texts and schedules the first bark and the first count
 * step. TellUserHowManyTimesToPatDog then reschedules itself with Invoke until the bark count
 * reaches the pat count.
 */
using UnityEngine;
using UnityEngine.UI;
 
using Zenject;
using AssemblyCSharp;
 
public class PattingScene : MonoBehaviour {
 
	public int NumberOfPats;
	private int timesBarked;
 
 
	public GameObject patText;
	public GameObject patTextShadow;
	public GameObject woofy;
 
	public GameObject woofyText;
	public GameObject woofText;
	public GameObject woofTextShadow;
	public GameObject timesText;
 
	public GameObject patShadow;
	public GameObject timesShadow;
 
	MasterScript masterScript;
	CamRecord camRecord;
 
	ILanguageService _languageService;
 
	[Inject]
	public void Construct(
		ILanguageService languageService
	) {
		_languageService = languageService;
	}
 
 
	void Start () {
		masterScript = (MasterScript)FindObjectOfType(typeof(MasterScript));
		// Change Woofy's name to Rufus in stereotype version
		if(AppVersion.version == AppVersion.Version.stereotype){
			woofText.GetComponent <Text>().text = "Rufus";
			woofTextShadow.GetComponent <Text>().text = "Rufus";
		}
 
		woofyText.GetComponent <Text>().text = _languageService.Language.PatPrompt;
		patShadow.GetComponent <Text>().text = _languageService.Language.PatPrompt;
 
		camRecord = (CamRecord)FindObjectOfType(typeof(CamRecord));
		if(camRecord == null){
			Debug.Log("Couldn't Cam Record");
		}else{
			Debug.Log("Found Cam Record");
		}
 
		NumberOfPats = PatCountHelpers.NumberOfPatsRequestedByDog(); 
 
		// Exactly one pat uses the singular prompt; any other count, including zero, uses the
		// plural one.
		if(NumberOfPats == 1){
			timesText.GetComponent <Text>().text = _languageService.Language.TimePrompt;
			timesShadow.GetComponent <Text>().text = _languageService.Language.TimePrompt;
		}else{
			timesText.GetComponent <Text>().text = _languageService.Language.TimesPrompt;
			timesShadow.GetComponent <Text>().text = _languageService.Language.TimesPrompt;
		}
 
		patText.GetComponent <Text>().text = "" + NumberOfPats;
		patTextShadow.GetComponent <Text>().text = "" + NumberOfPats;
 
		int wPos = 0;
		// Without a MasterScript the dog pops up at position 0.
		if(masterScript != null){
			wPos = 	masterScript.lastWoofyPos;
		}
		var bypassManager = (AndroidAudioBypass.BypassAudioManager)FindObjectOfType(typeof(AndroidAudioBypass.BypassAudioManager));
		bypassManager.SetSoundSpeaker();
 
		woofy.SendMessage("PopUp", wPos);
		Invoke("TellUserHowManyTimesToPatDog", 0.7f);
		Invoke("BarkAnim", 0.5f);
	}
 
	/// <summary>
	/// With 3 pats, barks fall at 0.5, 1.3 and 2.0 s and count steps at 0.7, 1.4 and 2.1 s, then
	/// FinishedBarking runs at 3.1 s. A count of 0 or 1 still gives one bark.
	/// </summary>
	private void TellUserHowManyTimesToPatDog(){
		timesBarked++;
		if(timesBarked < NumberOfPats){
			Invoke("TellUserHowManyTimesToPatDog", 0.7f);
			Invoke("BarkAnim", 0.6f);
		}else{
			Invoke("FinishedBarking", 1f);
		}
	}
 
	void BarkAnim(){
		woofy.SendMessage("Bark");
	}
 
	void FinishedBarking(){
		// cleanup & start next session
 
		Destroy(patText);
		Destroy(patTextShadow);
		Destroy(woofy);
 
		Destroy(woofyText);
		Destroy(woofText);
		Destroy(woofTextShadow);
		Destroy(timesText);
 
		Destroy(patShadow);
		Destroy(timesShadow);
 
		Resources.UnloadUnusedAssets();
 
		// This scene's own GameObject is handed to CamRecord after the prompt objects are
		// destroyed.
		camRecord.BecomeActive(this.gameObject);
	}
}
