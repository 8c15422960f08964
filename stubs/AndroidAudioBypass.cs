// Stand-in for the AndroidAudioBypass audio-routing plug-in: the route is the device's (speaker or
// headphones), and a source says what plays, on which route and stream.
using UnityEngine;

namespace AndroidAudioBypass
{
	public enum DroidTriggerStreamEnum { Emote, Alert, Optimal }

	public static class DroidTriggerStream
	{
		public static DroidTriggerStreamEnum GetDroidTriggerStreamValue() { return (DroidTriggerStreamEnum)PlayerPrefs.GetInt("DroidTriggerStream"); }
		public static void SetDroidTriggerStreamValue(DroidTriggerStreamEnum stream) { PlayerPrefs.SetInt("DroidTriggerStream", (int)stream); }
	}

	public class BypassAudioManager : MonoBehaviour
	{
		internal static string route = "speaker";

		public void SetSoundSpeaker() { SetRoute("speaker"); }
		public void SetSoundHeadphones() { SetRoute("headphones"); }

		static void SetRoute(string value)
		{
			route = value;
			Debug.Log("Audio route: " + value);
		}
	}

	public class BypassAudioSource : MonoBehaviour
	{
		public void Play() { Debug.Log("BypassAudioSource " + name + " plays on " + BypassAudioManager.route + ", stream " + DroidTriggerStream.GetDroidTriggerStreamValue()); }
		public void Stop() { Debug.Log("BypassAudioSource " + name + " stops"); }
	}
}
