/*
 * Plays the saved video through the base scene while recording the screen, using iVidCapPro
 * components on the main camera on iPhone and DroidVideoCapture on Android. The base calls
 * BeginRecordingSession when the first frame shows and EndRecordingSession when playback ends. In
 * the macOS editor it navigates straight on.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class PlaybackScene : PlaybackBaseScene {
 
	public GameObject iOSVideoRecorderObject;
	iVidCapPro _iOSVideoRecorder;
 
	DroidVideoCapture _droidVideoRecorder;
 
	public Image logo;
	public Sprite standard;
	public Sprite spanish;
 
	public override void Start () {
		base.Start();
 
		// Any version other than standard gets the spanish logo.
		if(AppVersion.version == AppVersion.Version.standard){
			logo.sprite = standard;
		}else{
			logo.sprite = spanish;
		}
 
		if(Application.platform != RuntimePlatform.OSXEditor){
			if(Application.platform == RuntimePlatform.IPhonePlayer){
				var camPluginVideo = Camera.main.gameObject.GetComponent<iVidCapProVideo>();
				camPluginVideo.enabled = true;
 
				var camPluginAudio = Camera.main.gameObject.GetComponent<iVidCapProAudio>();
				camPluginAudio.enabled = true;
 
				iOSVideoRecorderObject.SetActive(true);
				_iOSVideoRecorder = iOSVideoRecorderObject.GetComponent<iVidCapPro>();
			}else if(Application.platform == RuntimePlatform.Android){
				_droidVideoRecorder = Camera.main.gameObject.GetComponent<DroidVideoCapture>();
				_droidVideoRecorder.enabled = true;
			}
		}else{
			sceneNavigation.OptionOne();
		}
	}
 
	public override void Update ()
	{
		base.Update();
	}
 
	protected override void BeginRecordingSession ()
	{
		Debug.Log("Begin Recording Session called");
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			// Captures at full screen size and 30 fps, without audio.
			_iOSVideoRecorder.BeginRecordingSession("WoofyWhoops", Screen.width, Screen.height, 30f, iVidCapPro.CaptureAudio.No_Audio, iVidCapPro.CaptureFramerateLock.Unlocked); 
		}else if(Application.platform == RuntimePlatform.Android){
			_droidVideoRecorder.fileName = FileHelpers.GetPath("WoofyWhoops.mp4");
			_droidVideoRecorder.StartCapturing();
		}
	}
 
	protected override void EndRecordingSession ()
	{
		Debug.Log("End Recording Session called");
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			int VidCount=0;
			int startIndex = masterScript.savedVideo.IndexOf("video");
			// The name from "video" onward is only logged; the recording is saved to Documents and
			// its count comes back through VidCount.
			string fileName = masterScript.savedVideo.Substring(startIndex);
 
			Debug.Log("Saved Video File Name " + fileName);
			_iOSVideoRecorder.EndRecordingSession(iVidCapPro.VideoDisposition.Save_Video_To_Documents, ref VidCount);
		}else if(Application.platform == RuntimePlatform.Android){
			_droidVideoRecorder.StopCapturing();
		}
	}
 
	/// <summary>
	/// Pause and Unpause freeze and resume all iTween animations.
	/// </summary>
	public void Pause(){
		iTween.Pause();
	}
 
	public void Unpause(){
		iTween.Resume();
	}
}
