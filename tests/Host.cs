using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.UI;

// The stand-in engine has static state: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example as its start does, in a fresh persistentDataPath, and keeps what it prints.
/// </summary>
static class Host
{
	static StringWriter output;

	public static void Start(params string[] args)
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Restart(args);
	}

	// A new start of the example that keeps persistentDataPath.
	public static void Restart(params string[] args)
	{
		output = new StringWriter();
		Console.SetOut(output);
		Game.Start(args);
	}

	// Runs the commands and returns what they printed.
	public static string Do(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (var command in commands) Game.Do(command);
		return output.ToString();
	}

	public static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	public static int Count(string text, string part)
	{
		return text.Split(part).Length - 1;
	}

	// A locales archive as the build packs it: the header, then the rows given.
	public static string Archive(params string[] rows)
	{
		var path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "base.apk");
		using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
		using (var writer = new StreamWriter(zip.CreateEntry("assets/locales.txt").Open()))
		{
			writer.Write("Language\tKey\tValue\n" + string.Join("\n", rows));
		}
		return path;
	}
}
