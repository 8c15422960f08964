using UnityEngine;

/// <summary>
/// On the object named "WoofyAudio", kept across scene loads.
/// </summary>
public class WoofyAudio : MonoBehaviour
{
	public enum WoofyNoiseType { Cymbal }

	public AudioSource[] barks;
	public AudioSource cymbal;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void PlayRandomWoofyBark()
	{
		barks[Random.Range(0, barks.Length)].Play();
	}

	public void PlayWoofyNoise(WoofyNoiseType noiseType)
	{
		switch (noiseType)
		{
			case WoofyNoiseType.Cymbal:
				cymbal.Play();
				break;
		}
	}
}
