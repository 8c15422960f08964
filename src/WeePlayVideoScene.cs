/*
 * Plays the saved video through the base scene without recording, picks the logo by app version,
 * and navigates straight on in the macOS editor.
 */
using UnityEngine;
using UnityEngine.UI;
 
 
public class WeePlayVideoScene : PlaybackBaseScene {
 
	public Image logo;
	public Sprite standard;
	public Sprite spanish;
 
	public override void Start () {
		base.Start();
 
		if(AppVersion.version == AppVersion.Version.standard){
			logo.sprite = standard;
		}else{
			logo.sprite = spanish;
		}
 
		if(Application.platform == RuntimePlatform.OSXEditor){
			sceneNavigation.OptionOne();
		}
 
 
	}
 
	public override void Update ()
	{
		base.Update();
	}
 
	/// <summary>
	/// Keeps iTween animations paused and resumed in step with the video player.
	/// </summary>
	public void PauseResume(){
		_player.pauseResume();
		if(_player.IsPaused){
			iTween.Pause();
		}else{
			iTween.Resume();
		}
	}
}
