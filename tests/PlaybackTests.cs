/*
 * Checks playback of a recorded clip and the scenes after it, on Android and on iPhone. RecordClip
 * leaves a two-second clip and points MasterScript.savedVideo at it; the video plug-in classes
 * play a clip for its length at their speed, so each test's waits are set against those 2 s.
 * Android plays through MediaPlayerCtrl and captures with DroidVideoCapture, while iPhone records
 * the screen with iVidCapPro.
 */
using NatCamU.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlaybackTests
{
	// A two-second clip recorded through the NatCam stand-in, as the patting round leaves it.
	static void RecordClip()
	{
		NatCam.StartRecording((mode, path) => Object.FindObjectOfType<MasterScript>().savedVideo = path);
		// The two seconds waited here become the clip's length, which the players read back.
		Host.Do("wait 2");
		NatCam.StopRecording();
	}

	static float TagAngle()
	{
		return GameObject.Find("SloMoDogTagProxy").transform.rotation.eulerAngles.z;
	}

	[Fact]
	public void AndroidPlaysAtOneEighthSpeedAndCapturesIt()
	{
		Host.Start();
		RecordClip();
		var log = Host.Do("scene Playback", "wait 2.2");
		Assert.Equal("LogoStandard", GameObject.Find("Logo").GetComponent<Image>().sprite.name);
		Assert.Contains("MediaPlayerCtrl opened file://" + FileHelpers.GetPath("video.mp4"), log);
		Assert.Contains("DroidVideoCapture captures to " + FileHelpers.GetPath("WoofyWhoops.mp4"), log);
		Assert.Contains("iTween SloMoDogTagProxy rotates by -0.2 turns", log);
		Assert.Contains("iTween SloMoDogTagProxy rotates by 0.4 turns", log);
		Host.Do("tap Pause");
		var paused = TagAngle();
		Host.Do("wait 1");
		// While paused, the tag's rotation tween holds its angle.
		Assert.Equal(paused, TagAngle());
		Host.Do("tap Unpause", "wait 0.5");
		Assert.NotEqual(paused, TagAngle());

		// At one eighth speed the 2 s clip takes 16 s; the waits add up to 15.7 s here and 16.2 s
		// after the next line, so only the next line sees the capture written and WeePlay loaded.
		Assert.DoesNotContain("Scene", Host.Do("wait 12"));
		log = Host.Do("wait 0.5");
		Assert.Contains("Wrote " + FileHelpers.GetPath("WoofyWhoops.mp4"), log);
		Assert.Contains("Scene WeePlay", log);
	}

	[Fact]
	public void IPhoneRecordsTheScreenWhileTheClipShows()
	{
		Host.Start("--platform", "IPhonePlayer");
		RecordClip();
		Assert.Contains("iVidCapPro records WoofyWhoops at 1080x1920, 30 fps, No_Audio, Unlocked", Host.Do("scene Playback"));

		// At normal speed the 2 s clip ends after this wait, which closes the iVidCapPro session
		// and moves on to WeePlay.
		var log = Host.Do("wait 2");
		Assert.Contains("iVidCapPro ends with Save_Video_To_Documents", log);
		Assert.Contains("Scene WeePlay", log);
	}

	[Fact]
	public void WeePlayReplaysOrStartsANewRound()
	{
		Host.Start();
		Host.Do("scene WeePlay");
		Assert.Equal("WeePlay", Host.Text("WeePlayShadow"));
		Assert.Equal("Continue", Host.Text("Continue"));
		Assert.Contains("Scene WeePlayVideo", Host.Do("tap WeePlay"));
		Host.Do("scene WeePlay");
		Assert.Contains("Scene Spinning", Host.Do("tap Continue"));
	}

	[Fact]
	public void WeePlayVideoPausesAndReplaysWithoutCapture()
	{
		Host.Start("--platform", "IPhonePlayer");
		RecordClip();
		// The clip plays 1 s, then the pause stops the clock: 2 s paused plus 1.1 s more gives 2.1
		// s of play against the 2 s clip, so it only ends after the resume.
		var log = Host.Do("scene WeePlayVideo", "wait 1", "tap PauseResume");
		var paused = TagAngle();
		log += Host.Do("wait 2");
		Assert.Equal(paused, TagAngle());
		Assert.DoesNotContain("finished", log);

		log += Host.Do("tap PauseResume", "wait 1.1");
		Assert.Contains("Scene WeePlay", log);
		// Replaying from WeePlayVideo does not start a screen recording.
		Assert.DoesNotContain("iVidCapPro", log);
	}

	[Fact]
	public void SloMoCameraCoversTheScreen()
	{
		Host.Start();
		Screen.width = 1920;
		Screen.height = 1200;
		Screen.orientation = ScreenOrientation.LandscapeRight;
		Assert.Contains("Camera Rear camera plays at 240 fps requested", Host.Do("scene SloMoCamera"));

		var image = GameObject.Find("SloMoImage");
		// The image is scaled to the 1200 screen height at 16:9, so 1200 × 16 / 9 ≈ 2133.33 wide,
		// which covers the 1920 screen width.
		Assert.Equal(1920 + 213.33f, ((RectTransform)image.transform).sizeDelta.x, 2);
		Assert.Equal(1080 + 120f, ((RectTransform)image.transform).sizeDelta.y, 2);
		// A y scale of -1 flips the camera image vertically.
		Assert.Equal(-1f, image.transform.localScale.y);
		Assert.NotNull(image.GetComponent<RawImage>().texture);
	}
}
