/*
 * Plays patting rounds with Random seeded, so the number of pats asked for and the pat that brings
 * the pee are fixed, and gives pats either with the pat command or by setting Input.acceleration.
 * Waits let the dog ask and the camera view appear before any pat counts. A round ends either in
 * the pee, which keeps the recorded clip and leads to Playback, or in reaching the count, which
 * plays the cymbal and leads to Spinning.
 */
using System.IO;
using AndroidAudioBypass;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class PattingTests
{
	/// <summary>
	/// The phone at rest, with one g along negative z, so nothing reads as a jolt.
	/// </summary>
	static readonly Vector3 rest = new Vector3(0, 0, -1);

	[Fact]
	public void DogPeesBeforeTheCountAndTheClipIsKept()
	{
		Host.Start();
		Prefs.SetLanguageValue("Spanish");
		DroidTriggerStream.SetDroidTriggerStreamValue(DroidTriggerStreamEnum.Alert);
		// The language and trigger stream are set first, and the restart makes the new start read
		// them.
		Host.Restart();

		// Seed 11: three pats asked for, the pee at the second.
		Random.InitState(11);
		Assert.Contains("Rigidbody DogTagProxy pushed by", Host.Do("scene Patting"));
		Assert.Equal("3", Host.Text("PatText"));
		Assert.Equal("Acaríciame", Host.Text("WoofyText"));
		Assert.Equal("veces", Host.Text("TimesText"));

		// In these 3.3 s the dog asks three times, once per pat asked for, before the camera
		// preview replaces Woofy with WoofyFace.
		var asking = Host.Do("wait 3.3");
		Assert.Equal(3, Host.Count(asking, "Animator DogUp State = 1"));
		Assert.Equal(3, Host.Count(asking, "AudioSource Bark"));
		Assert.Contains("NatCamPreview CamImage applied with Rotation_0", asking);
		Assert.Null(GameObject.Find("Woofy"));
		Assert.NotNull(GameObject.Find("WoofyFace"));
		Assert.Equal("3", Host.Text("PatCount"));

		// Each counted pat logs the running total and barks, while PatCount counts down from 3 to
		// 2.
		Assert.Contains("Times dog patted: 1\nAudioSource Bark", Host.Do("pat"));
		Assert.Equal("2", Host.Text("PatCount"));
		// By seed 11 the second pat brings the pee, so no third pat is counted, and the pee sound
		// plays on the Alert stream set before the restart.
		var peeing = Host.Do("pat", "pat");
		Assert.Contains("Animator WoofyFace State = 2", peeing);
		Assert.Contains("BypassAudioSource PeeTrigger plays on headphones, stream Alert", peeing);
		Assert.DoesNotContain("patted: 3", peeing);

		Host.Do("wait 1.8");
		Assert.True(File.Exists(Object.FindObjectOfType<MasterScript>().savedVideo));
		Assert.Equal("Camara lenta", Host.Text("SlowMotionText"));
		Assert.NotNull(GameObject.Find("AlternateA"));
		Assert.Contains("Scene Playback", Host.Do("wait 1.5"));
	}

	[Fact]
	public void CountReachedFirstPlaysTheCymbalAndStartsAgain()
	{
		Host.Start();
		// Seed 3: two pats asked for, the pee only at the sixth.
		Random.InitState(3);
		Host.Do("scene Patting");
		Assert.Equal("times", Host.Text("TimesText"));
		// Seed 3 asks for two pats, so the two pats below reach the count before the pee, which
		// would only come at the sixth.
		Host.Do("wait 2.6");

		var log = Host.Do("pat", "pat", "wait 1.8");
		Assert.Contains("AudioSource Cymbal plays", log);
		Assert.Equal("0", Host.Text("PatCount"));
		// The Spinning scene only loads after the 1.8 s wait is over, at 0.1 s more.
		Assert.DoesNotContain("Scene", log);
		Assert.Contains("Scene Spinning", Host.Do("wait 0.1"));

		Assert.Contains("Rotation_180", Host.Do("scene Patting", "wait 5"));
	}

	[Fact]
	public void JoltsBeforeTheCameraViewCountNothing()
	{
		Host.Start();
		Random.InitState(0);
		Host.Do("scene Patting");
		// Pats during the first seconds, before the camera view is up, are not counted.
		Assert.DoesNotContain("patted", Host.Do("pat", "pat", "pat"));
		Assert.Contains("Times dog patted: 1\n", Host.Do("wait 4", "pat"));
	}

	[Fact]
	public void EachJoltOverTheThresholdCountsOnce()
	{
		Host.Start();
		// Seed 0: four pats asked for, the pee at the sixth.
		Random.InitState(0);
		Host.Do("scene Patting", "wait 4");

		// A change of 0.6 g along z alone is expected to count nothing, while the 2.5 g sideways
		// jolt below counts.
		Input.acceleration = new Vector3(0, 0, -1.6f);
		var log = Host.Do("wait 0.1");
		Input.acceleration = rest;
		log += Host.Do("wait 0.3");
		Assert.DoesNotContain("patted", log);

		Input.acceleration = new Vector3(2.5f, 0, -1);
		log = Host.Do("wait 0.1");
		Input.acceleration = rest;
		log += Host.Do("wait 0.3", "pat");
		// The jolt is held over several frames of the 0.1 s wait yet counts once, and the pat
		// command makes the second count.
		Assert.Equal(2, Host.Count(log, "Times dog patted"));
	}
}
