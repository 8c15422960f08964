using System.Collections;
using UnityEngine;

/// <summary>
/// Counts a pat as a jolt of the phone: the acceleration against its low-pass (a Vector3.Lerp
/// over about a second), once per jolt, only between SetReadyToPat and SetDogPissing.
/// </summary>
public class LerpPatDetector : MonoBehaviour
{
	public AndroidAudioBypass.BypassAudioSource trigger;

	private const float JoltThreshold = 1f;
	private const float LowPassSeconds = 1f;

	private Vector3 lowPassAcceleration;
	private bool jolted;
	private bool readyToPat;
	private bool dogPissing;
	private CamRecord camRecord;

	void Start()
	{
		camRecord = (CamRecord)FindObjectOfType(typeof(CamRecord));
		lowPassAcceleration = Input.acceleration;
	}

	void Update()
	{
		var acceleration = Input.acceleration;
		lowPassAcceleration = Vector3.Lerp(lowPassAcceleration, acceleration, Time.deltaTime / LowPassSeconds);

		// A jolt counts once; the phone must settle below the threshold before the next one.
		if ((acceleration - lowPassAcceleration).magnitude > JoltThreshold)
		{
			if (!jolted && readyToPat && !dogPissing)
			{
				camRecord.PatTheDog();
			}
			jolted = true;
		}
		else
		{
			jolted = false;
		}
	}

	public void SetReadyToPat()
	{
		readyToPat = true;
	}

	public void SetDogPissing()
	{
		dogPissing = true;
		StartCoroutine(CrSignalPee());
		camRecord.StartRecording();
	}

	IEnumerator CrSignalPee()
	{
		var audioManager = (AndroidAudioBypass.BypassAudioManager)FindObjectOfType(typeof(AndroidAudioBypass.BypassAudioManager));
		audioManager.SetSoundHeadphones();

		// As with the prime signal, the route change takes effect before the signal plays.
		yield return new WaitForSeconds(0.2f);
		trigger.Play();
	}
}
