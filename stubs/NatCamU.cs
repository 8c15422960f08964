// Stand-in for the NatCam camera plug-in (NatCamU): the camera is a device, so the rear camera is a
// WebCamTexture stand-in and a recording is a clip file that holds its length.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using NatCamU.Extended;

namespace NatCamU.Core
{
	public enum Orientation { Rotation_0, Rotation_180 }

	public enum ScaleMode { FillView }

	public class NatCamBehaviour : MonoBehaviour
	{
		public RawImage preview;

		public virtual void Start()
		{
			NatCam.camera = new WebCamTexture();
			NatCam.camera.Play();
			OnStart();
		}

		public virtual void OnStart()
		{
		}
	}

	public static class NatCam
	{
		internal static WebCamTexture camera;
		static float recordingSince;
		static Action<SaveMode, string> onSaved;

		public static Texture Preview { get { return camera; } }

		public static void StartRecording(Action<SaveMode, string> callback)
		{
			onSaved = callback;
			recordingSince = Time.time;
			Debug.Log("NatCam recording");
		}

		public static void StopRecording()
		{
			var path = Path.Combine(Application.persistentDataPath, "video.mp4");
			Clip.Write(path, Time.time - recordingSince);
			onSaved(SaveMode.SaveToAppDocuments, path);
		}

		public static void Release() { camera = null; }
	}
}

namespace NatCamU.Core.UI
{
	public class NatCamPreview : MonoBehaviour
	{
		public void Apply(Texture texture, NatCamU.Core.Orientation orientation, NatCamU.Core.ScaleMode scaleMode)
		{
			GetComponent<RawImage>().texture = texture;
			Debug.Log("NatCamPreview " + name + " applied with " + orientation + ", " + scaleMode);
		}
	}
}

namespace NatCamU.Extended
{
	public enum SaveMode { SaveToAppDocuments }
}

/// <summary>
/// A clip file of the stand-ins: its length in seconds as text.
/// </summary>
static class Clip
{
	internal static void Write(string path, float seconds)
	{
		File.WriteAllText(path, seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
		Debug.Log("Wrote " + path + " (" + seconds.ToString("0.##") + " s)");
	}

	internal static float Read(string path)
	{
		return float.Parse(File.ReadAllText(path), System.Globalization.CultureInfo.InvariantCulture);
	}
}
