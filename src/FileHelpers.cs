using System.IO;
using UnityEngine;

public static class FileHelpers
{
	public static string GetPath(string file)
	{
		return Path.Combine(Application.persistentDataPath, file);
	}

	/// <summary>
	/// Deletes the recorded and captured clips that earlier rounds left behind.
	/// </summary>
	public static void CleanUpMoviesFiles()
	{
		foreach (var file in Directory.GetFiles(Application.persistentDataPath, "*.mp4"))
		{
			File.Delete(file);
		}
	}
}
