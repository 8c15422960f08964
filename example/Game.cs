// The host's part of the start, as Unity would do it: one DiContainer with GameInstaller, the kept
// MasterScript and "WoofyAudio", scene builders that create the scripts of src/ and set their fields
// and button events as the inspector would, and typed commands that drive the stand-in engine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;

public static partial class Game
{
	/// <summary>
	/// Converts the seconds given in commands into frames; the stub's Time.deltaTime is also 1/30
	/// s, so "wait 2" runs 60 frames and Time.time advances by 2.
	/// </summary>
	const int FramesPerSecond = 30;
	/// <summary>
	/// Every object that Go creates goes in here; Build injects the scripts on them, and Frames
	/// uses a non-empty list to tell that a scene was just built.
	/// </summary>
	static readonly List<GameObject> built = new List<GameObject>();
	/// <summary>
	/// Start creates it and Build uses it, so every scene's scripts are injected from the one set
	/// of bindings.
	/// </summary>
	static DiContainer container;

	static void Main(string[] args)
	{
		// Commands are read until the input ends or a line reads "quit".
		Start(args);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Do(line);
	}

	/// <summary>
	/// Options: --platform IPhonePlayer, --data ARCHIVE (another locales archive).
	/// </summary>
	public static void Start(params string[] args)
	{
		// Clears the objects, timers, clock and input that an earlier Start left behind, so Start
		// can be called again.
		PlayerLoop.Reset();
		// An unknown platform name makes Enum.Parse throw; without the option the platform is
		// Android.
		Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), Option(args, "--platform") ?? "Android");
		// Null when the option is absent, which makes Application.dataPath fall back to its
		// default archive.
		Application.dataPath = Option(args, "--data");

		container = new DiContainer();
		// The bindings are installed before any scene is built, because Build injects through this
		// container.
		var installer = Go("GameInstaller").AddComponent<GameInstaller>();
		installer.Container = container;
		installer.InstallBindings();
		UnityEngine.Object.DontDestroyOnLoad(installer);

		Go("MasterScript").AddComponent<MasterScript>();
		var audio = Go("WoofyAudio").AddComponent<WoofyAudio>();
		// The sources are children of WoofyAudio, so marking its root as kept also keeps them
		// across scene loads.
		audio.barks = new[] { Go("Bark1", audio.gameObject).AddComponent<AudioSource>(), Go("Bark2", audio.gameObject).AddComponent<AudioSource>() };
		audio.cymbal = Go("Cymbal", audio.gameObject).AddComponent<AudioSource>();

		// Set before the first Build, so that every later LoadScene also reaches Build once the
		// frame ends.
		PlayerLoop.buildScene = Build;
		Build("Menu");
		// The first frame runs Awake and Start on the menu and on the kept objects.
		Frames(1);
	}

	static string Option(string[] args, string name)
	{
		var i = Array.IndexOf(args, name);
		// A name that is last in args has no value after it, so it counts as absent.
		return i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
	}

	public static void Do(string line)
	{
		// A command that lacks an argument, or gives one that is not a number, throws from
		// words[i] or from float.Parse.
		var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		Func<int, float> number = i => float.Parse(words[i], System.Globalization.CultureInfo.InvariantCulture);
		switch (words[0])
		{
			case "show":
				Show();
				break;
			case "tap":
				// Find only sees objects that are active in the hierarchy, so a hidden button is
				// reported as missing.
				var found = GameObject.Find(words[1]);
				var button = found != null ? found.GetComponent<Button>() : null;
				if (button != null) button.onClick.Invoke();
				else Console.WriteLine("No active button " + words[1]);
				Frames(1);
				break;
			case "pick":
				// The stub Dropdown fires onValueChanged only when the value changes, so picking
				// the current option does nothing.
				UnityEngine.Object.FindObjectOfType<Dropdown>().value = (int)number(1);
				Frames(1);
				break;
			case "wait":
				Frames(number(1) * FramesPerSecond);
				break;
			case "spin":
				// The rate is held for S seconds; it is then set to zero for one frame, so the
				// scene also sees the spin stop.
				Input.gyro.rotationRateUnbiased = new Vector3(0, number(1), 0);
				Frames(number(2) * FramesPerSecond);
				Input.gyro.rotationRateUnbiased = Vector3.zero;
				Frames(1);
				break;
			case "press":
				// One finger at the centre of the screen, (540, 960) at the default size of
				// 1080x1920.
				Touch(number(1) * FramesPerSecond, new Vector2(Screen.width / 2f, Screen.height / 2f));
				break;
			case "pat":
				// At rest the acceleration is (0, 0, -1). After one Lerp step of 1/30 the low-pass
				// is at -1.05, so the jolt differs by 1.45, which is over LerpPatDetector's
				// threshold of 1; the 9 frames at rest then let it settle.
				Input.acceleration = new Vector3(0, 0, -2.5f);
				Frames(1);
				Input.acceleration = new Vector3(0, 0, -1);
				Frames(0.3f * FramesPerSecond);
				break;
			case "drag":
				Touch(0.3f * FramesPerSecond, new Vector2(number(1), number(2)));
				break;
			case "pinch":
				// 16 frames, with the distance going from D1 to D2 in steps; with "pinch 200 600"
				// the fingers start at x 440 and 640 and end at x 240 and 840.
				for (var i = 0; i <= 15; i++)
				{
					var apart = number(1) + (number(2) - number(1)) * i / 15f;
					Input.fingers = new[] { new Vector2((Screen.width - apart) / 2, Screen.height / 2f), new Vector2((Screen.width + apart) / 2, Screen.height / 2f) };
					Frames(1);
				}
				// Frames(0) runs no frame of its own, so this only lifts both fingers and runs one
				// frame.
				Touch(0);
				break;
			case "scene":
				// This only queues the scene; the frame that follows destroys the old objects and
				// builds the new ones.
				UnityEngine.SceneManagement.SceneManager.LoadScene(words[1]);
				Frames(1);
				break;
			default:
				Console.WriteLine("Commands: show, tap NAME, pick N, wait S, spin RATE S, press S, pat, drag X Y, pinch D1 D2, scene NAME, quit");
				break;
		}
	}

	// A scene loaded in the last frame gets one more, so that its scripts have started.
	static void Frames(float count)
	{
		// Math.Round rounds halves to even, so 2.5 frames run 2. The loop goes on while the last
		// frame built a scene, so that the new scene's Start runs before the command returns.
		for (var i = 0; i < Math.Round(count) || built.Count > 0; i++)
		{
			built.Clear();
			PlayerLoop.Frame();
		}
	}

	// Holds the fingers on the screen for the frames given, then lifts them for one frame.
	static void Touch(float frames, params Vector2[] fingers)
	{
		Input.fingers = fingers;
		Frames(frames);
		Input.fingers = new Vector2[0];
		Frames(1);
	}

	static void Show()
	{
		// The cast to RectTransform works because every GameObject in the stub is given a
		// RectTransform as its transform.
		foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			var g = t.gameObject;
			var line = g.name + " pos=" + t.position;
			// Comparing the printed strings ignores a scale that differs from one only past the
			// second decimal.
			if (t.localScale.ToString() != Vector3.one.ToString()) line += " scale=" + t.localScale;
			if (t.rotation.eulerAngles.magnitude != 0) line += " rot=" + t.rotation.eulerAngles;
			if (((RectTransform)t).sizeDelta.x != 0) line += " size=" + ((RectTransform)t).sizeDelta;
			var text = g.GetComponent<Text>();
			if (text != null) line += " text=\"" + text.text + "\" alpha=" + text.color.a.ToString("0.##");
			var image = g.GetComponent<Image>();
			if (image != null && image.sprite != null) line += " sprite=" + image.sprite.name;
			var dropdown = g.GetComponent<Dropdown>();
			if (dropdown != null) line += " options=" + string.Join("|", dropdown.options.Select(o => o.text)) + " value=" + dropdown.value;
			Console.WriteLine(line);
		}
	}

	static GameObject Go(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform);
		g.SetActive(active);
		// Objects created in other ways, such as a carousel's panels, are not added here and are
		// not injected.
		built.Add(g);
		return g;
	}

	static GameObject Label(string name, GameObject parent = null, bool active = true, string text = "")
	{
		var g = Go(name, parent, active);
		g.AddComponent<Text>().text = text;
		return g;
	}

	static GameObject Button(string name, UnityAction onClick, GameObject parent = null, bool active = true)
	{
		var g = Label(name, parent, active);
		// Button builds on Label, so the button's own Text shows its caption and is what
		// GetComponentInChildren finds.
		g.AddComponent<Button>().onClick.AddListener(onClick);
		return g;
	}

	static GameObject Dog(string name, GameObject parent = null, bool active = true)
	{
		var g = Go(name, parent, active);
		g.AddComponent<SpriteRenderer>();
		g.AddComponent<Animator>();
		return g;
	}

	static SceneNavigation Navigation(string one, string two = null, string four = null)
	{
		// Each scene builds one of these; targets that are not given stay null.
		var navigation = Go("SceneNavigation").AddComponent<SceneNavigation>();
		navigation.sceneOne = one;
		navigation.sceneTwo = two;
		navigation.sceneFour = four;
		return navigation;
	}
}
