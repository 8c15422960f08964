/*
 * Base for scenes that play the saved video from MasterScript and call recording hooks around
 * playback. On iPhone it plays through VideoPlayerInterface, and Update polls the texture,
 * beginning the session when a texture appears and ending it when the texture goes away. On
 * Android, MediaPlayerCtrl events do the same. Both paths end in
 * SharedCompleteVideoFinishedPlaying, which navigates onward. In the macOS editor nothing plays.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
 
public class PlaybackBaseScene : MonoBehaviour {
 
	protected VideoPlayerInterface _player;
 
	public GameObject VideoPlaybackRawImageObject;
	protected RawImage _videoImage;
 
	/// <summary>
	/// Tracks whether the iPhone texture is on the image, so Begin and End each run once per
	/// playback.
	/// </summary>
	protected bool videoTexAssigned;
 
	protected MasterScript masterScript;
	protected SceneNavigation sceneNavigation;
 
	public GameObject woofyFace;
 
	public GameObject DroidVideoPlayback;
	protected MediaPlayerCtrl _droidPlayer;
	 
	public virtual void Start () {
		masterScript = (MasterScript)FindObjectOfType(typeof(MasterScript));
 
		sceneNavigation = (SceneNavigation)FindObjectOfType(typeof(SceneNavigation));
 
		if(Application.platform != RuntimePlatform.OSXEditor){
			_videoImage =  VideoPlaybackRawImageObject.GetComponent<RawImage>();
			Debug.Log("Playing video from path " + masterScript.savedVideo);
 
			if(Application.platform == RuntimePlatform.IPhonePlayer){
				_player = new VideoPlayerInterface();
				_player.play(masterScript.savedVideo);
			}else if(Application.platform == RuntimePlatform.Android){
				DroidVideoPlayback.SetActive(true);
				_droidPlayer = DroidVideoPlayback.GetComponent<MediaPlayerCtrl>();
				// MediaPlayerCtrl receives the saved path as a file URL.
				_droidPlayer.m_strFileName = "file://" + masterScript.savedVideo;
 
				_droidPlayer.OnReady += DroidPlayer_OnReady;
				_droidPlayer.OnVideoFirstFrameReady += DroidPlayer_OnVideoFirstFrameReady;
				_droidPlayer.OnEnd += DroidPlayer_OnEnd;
			}
		}
	}
 
	public virtual void Update (){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			if(!videoTexAssigned){
				if(_player.videoTexture && _videoImage != null ){
					_videoImage.color = Color.white;
					_videoImage.texture = _player.videoTexture;
					videoTexAssigned = true;
					BeginRecordingSession();
				}
			}
 
			if(videoTexAssigned){
				if(!_player.videoTexture && _videoImage != null){
					EndRecordingSession();
 
					_videoImage.texture = null;
					videoTexAssigned = false;
					SharedCompleteVideoFinishedPlaying();
				}
			}
		}		
	}
 
	void DroidPlayer_OnVideoFirstFrameReady ()
	{
		_videoImage.color = Color.white;
		BeginRecordingSession ();
	}
 
	void DroidPlayer_OnEnd ()
	{
		// All three handlers are removed before finishing, so a later event cannot run the end
		// sequence again.
		_droidPlayer.OnEnd -= DroidPlayer_OnEnd;
		_droidPlayer.OnReady -= DroidPlayer_OnReady;
		_droidPlayer.OnVideoFirstFrameReady -= DroidPlayer_OnVideoFirstFrameReady;
		EndRecordingSession();
		SharedCompleteVideoFinishedPlaying();
	}
 
	void DroidPlayer_OnReady ()
	{
		// Playback runs at one eighth of normal speed.
		_droidPlayer.SetSpeed(0.125f);
		Debug.Log("Setting play back speed to 0.125");
		_droidPlayer.Play();
	}
 
	/// <summary>
	/// Empty hooks that subclasses override to record while the video shows.
	/// </summary>
	protected virtual void BeginRecordingSession(){
	}
	protected virtual void EndRecordingSession(){
	}
 
	protected void SharedCompleteVideoFinishedPlaying(){
 
		Debug.Log("Video has finished playing");
 
		_videoImage.color = Color.black;
		woofyFace.SetActive(false);
		sceneNavigation.OptionOne();
	}
}
