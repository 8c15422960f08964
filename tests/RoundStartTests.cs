/*
 * Tests drive the round's opening scenes through Host, which runs text commands (scene, wait,
 * press, tap, spin, drag, pinch) and returns the log they produce. They check that log, UI objects
 * and MasterScript along the path from priming the pump, through spinning, to face alignment.
 * Every test calls Host.Start before anything else.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundStartTests
{
	[Fact]
	public void PrimingPlaysTheSignalWhileHeldThenGoesOnOnce()
	{
		Host.Start();
		Host.Do("scene PrimePump");
		Assert.Equal("Hold to prime the pump", Host.Text("PrimeButtonText"));

		// One finger is put down at this screen point, so the following wait runs with a touch
		// held.
		Input.fingers = new[] { new Vector2(540, 960) };
		var held = Host.Do("wait 0.1");
		Assert.Equal("PrimeButtonOn", GameObject.Find("PrimeButton").GetComponent<Image>().sprite.name);
		Assert.Contains("Audio route: headphones", held);
		Assert.DoesNotContain("plays", held);

		// The order matters: the signal plays on headphones, stops before the route returns to
		// speaker, and only then does Spinning load, once across both presses.
		var log = Host.Do("press 0.5", "wait 0.5", "press 0.3", "wait 1.5");
		Assert.Contains("BypassAudioSource PrimeSignal plays on headphones, stream Emote\nBypassAudioSource PrimeSignal stops\nAudio route: speaker\nScene Spinning", log);
		Assert.Equal(1, Host.Count(log, "PrimeSignal plays"));
		Assert.Equal(1, Host.Count(log, "Scene Spinning"));

		// A tap shorter than the route change must not leave the signal sounding.
		var tap = Host.Do("scene PrimePump", "press 0.1", "wait 3");
		Assert.DoesNotContain("plays", tap);
		Assert.Contains("Scene Spinning", tap);
	}

	[Fact]
	public void SpinningOnceRoundGoesOnToTheFace()
	{
		Host.Start();
		// A file written before the scene loads must be gone once Spinning is loaded.
		File.WriteAllText(FileHelpers.GetPath("WoofyWhoops.mp4"), "1");
		Host.Do("scene Spinning");
		Assert.False(File.Exists(FileHelpers.GetPath("WoofyWhoops.mp4")));
		Assert.Equal("Hold the phone tight and spin round on the spot!", Host.Text("WobbleText"));

		Host.Do("tap OK", "wait 1");
		Assert.NotEqual(0f, GameObject.Find("SpinPrompt").transform.rotation.eulerAngles.y);

		// 3 rad/s for a second is about 172 degrees, well past the ninety needed to start.
		var started = Host.Do("spin 3 1");
		Assert.Contains("Spinning has started!\nBypassAudioSource SpinSound plays", started);
		Assert.Equal(0f, GameObject.Find("WoofyRun").transform.localPosition.x);
		Assert.Equal(0f, GameObject.Find("SpinText").GetComponent<Text>().color.a);

		var stopped = Host.Do("spin 3 0.2", "wait 1.6");
		Assert.Contains("Spinning is slowing...\nSpinning has stopped.\nBypassAudioSource SpinSound stops\nBypassAudioSource StopSound plays", stopped);
		Assert.Contains("Scene FaceAlignment", stopped);

		Host.Do("scene Spinning");
		// A second visit to Spinning shows no wobble warning.
		Assert.Null(GameObject.Find("WobbleWarning"));
	}

	[Fact]
	public void SpinStartsPastNinetyUnbrokenDegreesAndEndsAtRestPastOneEighty()
	{
		Host.Start();
		Host.Do("scene Spinning", "tap OK");

		// 1 rad/s for a second is about 57 degrees; the rest between them starts the count again.
		Assert.DoesNotContain("started", Host.Do("spin 1 1", "spin 1 1"));
		// 1.6 seconds at 1 rad/s is about 92 degrees, just past ninety.
		Assert.Contains("Spinning has started!", Host.Do("spin 1 1.6"));

		// About 92 plus 57 degrees is still under 180, so this rest is not reported as slowing.
		Assert.DoesNotContain("slowing", Host.Do("spin 1 1", "wait 1"));
		Assert.Contains("slowing", Host.Do("spin 1 1"));
	}

	[Fact]
	public void FaceIsDraggedAboveTheButtonsAndStored()
	{
		Host.Start();
		Host.Do("scene FaceAlignment", "drag 540 1500");
		var face = GameObject.Find("Face").transform;
		Assert.Equal(2.8125f, face.position.y, 3);

		Host.Do("drag 540 300");
		Assert.Equal(2.8125f, face.position.y, 3);

		Host.Do("pinch 200 212");
		Assert.Contains("Scene Patting", Host.Do("tap Done"));
		var master = Object.FindObjectOfType<MasterScript>();
		Assert.Equal(1.2f, master.faceScale, 3);
		Assert.Equal(2.8125f, master.faceYPos, 3);
	}

	[Fact]
	public void PinchScalesBetweenItsLimits()
	{
		Host.Start();
		// A fourfold spread is held at the 1.5 upper limit.
		Host.Do("scene FaceAlignment", "pinch 200 800");
		var face = GameObject.Find("Face").transform;
		Assert.Equal(1.5f, face.localScale.x);

		Host.Do("pinch 400 370");
		Assert.Equal(1f, face.localScale.x, 3);

		Host.Do("pinch 800 200");
		// A quarter spread is held at the 0.6 lower limit.
		Assert.Equal(0.6f, face.localScale.x);
	}
}
