// Stand-in for the iTween animation plug-in: RotateBy turns the target about z in turns of 360
// degrees over time, then sends oncomplete; Pause and Resume hold and free every running tween.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	float turns, duration, elapsed, startZ;
	bool easeInOut, paused;
	Hashtable args;

	public static void RotateBy(GameObject target, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.turns = Convert.ToSingle(args["z"]);
		tween.duration = Convert.ToSingle(args["time"]);
		tween.easeInOut = (string)args["easetype"] == "easeinoutquad";
		tween.startZ = target.transform.rotation.eulerAngles.z;
		Debug.Log("iTween " + target.name + " rotates by " + tween.turns + " turns");
	}

	public static void Pause()
	{
		foreach (var tween in FindObjectsOfType<iTween>()) tween.paused = true;
	}

	public static void Resume()
	{
		foreach (var tween in FindObjectsOfType<iTween>()) tween.paused = false;
	}

	void Update()
	{
		if (paused) return;
		elapsed = Math.Min(duration, elapsed + Time.deltaTime);
		var t = elapsed / duration;
		if (easeInOut) t = t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		var angles = transform.rotation.eulerAngles;
		angles.z = startZ + turns * 360f * t;
		transform.rotation = Quaternion.Euler(angles);
		if (elapsed < duration) return;
		Destroy(this);
		if (args.ContainsKey("oncomplete")) ((GameObject)args["oncompletetarget"]).SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
	}
}
