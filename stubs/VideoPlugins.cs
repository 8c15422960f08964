// Stand-ins for the video plug-ins: MediaPlayerCtrl (Android player), VideoPlayerInterface (iOS
// player), iVidCapPro with iVidCapProVideo and iVidCapProAudio (iOS screen recorder) and
// DroidVideoCapture (Android screen recorder). Players play a clip file for its length; recorders
// write what they captured as a clip file.
using System;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public string m_strFileName;
	public event Action OnReady, OnVideoFirstFrameReady, OnEnd;

	float speed = 1f, length, played;
	bool playing, shown;

	void Start()
	{
		length = Clip.Read(m_strFileName.Replace("file://", ""));
		Debug.Log("MediaPlayerCtrl opened " + m_strFileName);
		if (OnReady != null) OnReady();
	}

	public void SetSpeed(float value) { speed = value; }

	public void Play() { playing = true; }

	void Update()
	{
		if (!playing) return;
		if (!shown)
		{
			shown = true;
			if (OnVideoFirstFrameReady != null) OnVideoFirstFrameReady();
		}
		played += Time.deltaTime * speed;
		if (played < length) return;
		playing = false;
		Debug.Log("MediaPlayerCtrl ended");
		if (OnEnd != null) OnEnd();
	}
}

public class VideoPlayerInterface
{
	readonly Texture texture = new Texture();
	float startedAt, pausedAt, pausedFor, length;

	public bool IsPaused { get; private set; }

	public Texture videoTexture
	{
		get { return (IsPaused ? pausedAt : Time.time) - startedAt - pausedFor < length ? texture : null; }
	}

	public void play(string path)
	{
		length = Clip.Read(path);
		startedAt = Time.time;
		Debug.Log("VideoPlayerInterface plays " + path);
	}

	public void pauseResume()
	{
		if (IsPaused) pausedFor += Time.time - pausedAt;
		else pausedAt = Time.time;
		IsPaused = !IsPaused;
		Debug.Log("VideoPlayerInterface " + (IsPaused ? "paused" : "resumed"));
	}
}

public class iVidCapPro : MonoBehaviour
{
	public enum CaptureAudio { No_Audio }
	public enum CaptureFramerateLock { Unlocked }
	public enum VideoDisposition { Save_Video_To_Documents }

	string videoName;
	float fps, startedAt;

	public void BeginRecordingSession(string name, int width, int height, float frameRate, CaptureAudio audio, CaptureFramerateLock framerateLock)
	{
		videoName = name;
		fps = frameRate;
		startedAt = Time.time;
		Debug.Log("iVidCapPro records " + name + " at " + width + "x" + height + ", " + frameRate + " fps, " + audio + ", " + framerateLock);
	}

	public void EndRecordingSession(VideoDisposition disposition, ref int framesRecorded)
	{
		var seconds = Time.time - startedAt;
		framesRecorded = (int)(seconds * fps);
		Debug.Log("iVidCapPro ends with " + disposition);
		Clip.Write(System.IO.Path.Combine(Application.persistentDataPath, videoName + ".mp4"), seconds);
	}
}

public class iVidCapProVideo : MonoBehaviour
{
}

public class iVidCapProAudio : MonoBehaviour
{
}

public class DroidVideoCapture : MonoBehaviour
{
	public string fileName;
	float startedAt;

	public void StartCapturing()
	{
		startedAt = Time.time;
		Debug.Log("DroidVideoCapture captures to " + fileName);
	}

	public void StopCapturing() { Clip.Write(fileName, Time.time - startedAt); }
}
