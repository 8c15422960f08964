// The scenes as the scene files would hold them: the objects each script looks up,
// their fields and button events, and where each scene's SceneNavigation leads.
using System;
using System.Linq;
using AndroidAudioBypass;
using AssemblyCSharp;
using NatCamU.Core.UI;
using UnityEngine;
using UnityEngine.UI;

public static partial class Game
{
	/// <summary>
	/// Called for the first scene from Start and afterwards from PlayerLoop.Frame, once the old
	/// scene's objects are gone. An unknown name builds nothing and is only reported. On the first
	/// call, built also holds the kept objects from Start, so they are injected together with the
	/// menu.
	/// </summary>
	static void Build(string scene)
	{
		switch (scene)
		{
			case "Menu": BuildMenu(); break;
			case "Settings": BuildSettings(); break;
			case "PrimePump": BuildPrimePump(); break;
			case "Spinning": BuildSpinning(); break;
			case "FaceAlignment": BuildFaceAlignment(); break;
			case "Patting": BuildPatting(); break;
			case "Playback": BuildPlayback(); break;
			case "WeePlay": BuildWeePlay(); break;
			case "WeePlayVideo": BuildWeePlayVideo(); break;
			case "SloMoCamera": BuildSloMoCamera(); break;
			default: Console.WriteLine("No scene " + scene); break;
		}

		// Every component of the scene is injected before its Start.
		foreach (var b in built.SelectMany(g => g.GetComponents<MonoBehaviour>())) container.Inject(b);
	}

	static void BuildMenu()
	{
		var menu = Go("MenuScene").AddComponent<MenuScene>();
		// Inactive, so WarningText and WarningShadow are hidden with it even though they are
		// active themselves.
		menu.warning = Go("Warning", null, false);
		menu.warningText = Label("WarningText", menu.warning);
		menu.warningShadow = Label("WarningShadow", menu.warning);
		// A root-level button that starts hidden, so "tap Dismiss" fails until the menu shows it.
		menu.dismissWarning = Button("Dismiss", menu.DismissWarning, null, false);
		menu.woofy = Dog("Woofy");
		menu.woofy.AddComponent<DogLookAnim>();
		menu.woofy.transform.localPosition = new Vector3(0, -800, 0);
		// Play and Settings start hidden and call ButtonPressed with 1 and 2; the navigation's
		// first target is PrimePump and its second is Settings.
		menu.playButton = Button("Play", () => menu.ButtonPressed(1), null, false);
		menu.settingsButton = Button("Settings", () => menu.ButtonPressed(2), null, false);
		// The menu has no navigation target past the second.
		Navigation("PrimePump", "Settings");
	}

	static void BuildSettings()
	{
		var settings = Go("SettingsScene").AddComponent<SettingsScene>();
		settings.flagPanel = Go("FlagPanel");
		// Three flag buttons with no listener; SetUp hides those beyond the number of languages,
		// renames the rest and adds the SetLanguage listener.
		settings.flagPanel.AddComponent<SetUpFlags>().flags = new[] { Button("Flag1", null, settings.flagPanel), Button("Flag2", null, settings.flagPanel), Button("Flag3", null, settings.flagPanel) };
		// Starts hidden, so the Previous and Next buttons inside it cannot be found by tap until
		// it is shown.
		settings.carouselPanel = Go("CarouselPanel", null, false);
		var carousel = settings.carouselPanel.AddComponent<LanguageCarousel>();
		// These buttons are children of the panel but not in the carousel's panel list, so Show
		// never hides them.
		Button("Previous", carousel.Previous, settings.carouselPanel);
		Button("Next", carousel.Next, settings.carouselPanel);
		var dropdown = Go("Dropdown").AddComponent<Dropdown>();
		// Three options with null text; Show prints them as empty, and RefreshShownValue prints a
		// null text until something fills them.
		for (var i = 0; i < 3; i++) dropdown.options.Add(new Dropdown.OptionData());
		// The chosen index is dropped here, so DropdownChanged has to read it back from the
		// dropdown.
		dropdown.onValueChanged.AddListener(value => settings.DropdownChanged());
		Label("TriggerText");
		// The Back button's own Text stays empty; its caption lives on the BackText child.
		Label("BackText", Button("Back", settings.BackToMenu));
		Navigation("Menu");
	}

	static void BuildPrimePump()
	{
		var prime = Go("PrimePumpScene").AddComponent<PrimePumpScene>();
		// The sprites are named so that Show prints which one the button has.
		prime.buttonOff = new Sprite { name = "PrimeButtonOff" };
		prime.buttonOn = new Sprite { name = "PrimeButtonOn" };
		prime.button = Go("PrimeButton");
		// The button starts with the off sprite.
		prime.button.AddComponent<Image>().sprite = prime.buttonOff;
		prime.buttonText = Label("PrimeButtonText", prime.button);
		prime.AudioManagerObject = Go("AudioManager");
		// PrimePumpScene gets the objects and looks for the manager and source components on them.
		prime.AudioManagerObject.AddComponent<BypassAudioManager>();
		prime.AndroidAudioPrimeObject = Go("PrimeSignal");
		prime.AndroidAudioPrimeObject.AddComponent<BypassAudioSource>();
		prime.digit = Go("Digit");
		prime.pressText = Go("PressText");
		prime.release = Go("Release");
		// Only the first target is set, so this scene has one way on, to Spinning.
		Navigation("Spinning");
	}

	static void BuildSpinning()
	{
		var spinning = Go("SpinningScene").AddComponent<SpinningScene>();
		spinning.woofyRun = Dog("WoofyRun");
		spinning.woofyRun.AddComponent<DogRunAnim>();
		// WoofyRun starts off to the left and below the centre, at (-600, -500).
		spinning.woofyRun.transform.localPosition = new Vector3(-600, -500, 0);
		var prompt = Go("SpinPrompt");
		spinning.spinTextOne = Label("SpinText", prompt);
		spinning.shadowOne = Label("SpinShadow", prompt);
		// SpinTextControl is given the same two Text components that SpinningScene holds as
		// spinTextOne and shadowOne.
		var control = prompt.AddComponent<SpinTextControl>();
		control.spinText = spinning.spinTextOne.GetComponent<Text>();
		control.spinShadow = spinning.shadowOne.GetComponent<Text>();
		// Hidden together with its texts and its OK button until it is shown.
		spinning.warning = Go("WobbleWarning", null, false);
		spinning.wobbleText = Label("WobbleText", spinning.warning);
		spinning.wobbleShadow = Label("WobbleShadow", spinning.warning);
		spinning.buttonOK = Button("OK", spinning.DismissWarning, spinning.warning);
		// Each scene builds its own manager; the stub keeps the route in a static field, so a
		// route set here is still in force in later scenes.
		spinning.AudioManager = Go("AudioManager").AddComponent<BypassAudioManager>();
		spinning.DroidAudioSpin = Go("SpinSound").AddComponent<BypassAudioSource>();
		spinning.DroidAudioStop = Go("StopSound").AddComponent<BypassAudioSource>();
		Navigation("FaceAlignment");
	}

	static void BuildFaceAlignment()
	{
		// The camera sits at z -10, and the stub's ScreenToWorldPoint adds the given z to the
		// camera's position.
		Go("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		var face = Go("Face");
		var alignment = face.AddComponent<FaceAlignment>();
		Go("FaceAlignmentScene").AddComponent<FaceAlignmentScene>();
		// The Done button calls SetInPlace on the face's FaceAlignment.
		Button("Done", alignment.SetInPlace);
		Navigation("Patting");
	}

	static void BuildPatting()
	{
		var patting = Go("PattingScene").AddComponent<PattingScene>();
		var canvas = Go("PattingCanvas");
		patting.patText = Label("PatText", canvas);
		patting.patTextShadow = Label("PatTextShadow", canvas);
		patting.woofyText = Label("WoofyText", canvas);
		patting.patShadow = Label("PatShadow", canvas);
		// Both labels start out reading "Woofy"; the other labels start empty.
		patting.woofText = Label("WoofText", canvas, true, "Woofy");
		patting.woofTextShadow = Label("WoofTextShadow", canvas, true, "Woofy");
		patting.timesText = Label("TimesText", canvas);
		patting.timesShadow = Label("TimesShadow", canvas);
		patting.woofy = Go("Woofy", canvas);
		patting.woofy.AddComponent<DogAnimMaster>();
		// Both bark dogs start hidden under Woofy, which carries DogAnimMaster.
		Dog("DogUp", patting.woofy, false).AddComponent<DogBarkAnim>();
		Dog("DogLeft", patting.woofy, false).AddComponent<DogBarkAnim>();
		var tag = Go("DogTag", patting.woofy).AddComponent<DogTag>();
		// The proxy is a separate child of Woofy with a Rigidbody, given to the tag as angleFind.
		tag.angleFind = Go("DogTagProxy", patting.woofy);
		tag.angleFind.AddComponent<Rigidbody>();
		Go("AudioManager").AddComponent<BypassAudioManager>();

		var camRecord = Go("CamRecord").AddComponent<CamRecord>();
		camRecord.PattingCanvas = canvas;
		// The slow-motion texts and the alternate labels start hidden.
		camRecord.slowmoText = Label("SlowMotionText", canvas, false);
		camRecord.slowmoShadow = Label("SlowMotionShadow", canvas, false);
		camRecord.alternateA = Label("AlternateA", canvas, false, "ᾶ");
		camRecord.alternateAShadow = Label("AlternateAShadow", canvas, false, "ᾶ");
		// Inactive, so the camera image, the face, the icon and both counters inside it stay
		// hidden until it is activated.
		camRecord.VideoCanvas = Go("VideoCanvas", null, false);
		camRecord.camImage = Go("CamImage", camRecord.VideoCanvas);
		camRecord.preview = camRecord.camImage.AddComponent<RawImage>();
		// CamImage carries both the RawImage given to CamRecord as preview and the NatCamPreview,
		// whose Apply in the stub sets that RawImage's texture.
		camRecord.camImage.AddComponent<NatCamPreview>();
		camRecord.videoImage = Go("VideoImage", camRecord.VideoCanvas);
		camRecord.woofyFace = Dog("WoofyFace", camRecord.VideoCanvas, false);
		camRecord.woofyFace.AddComponent<WoofyFace>();
		camRecord.RecordingIcon = Go("RecordingIcon", camRecord.VideoCanvas);
		camRecord.TxtPeesOnNumber = Label("PeesOnNumber", camRecord.VideoCanvas);
		Label("PatCount", camRecord.VideoCanvas).AddComponent<PatCount>();
		// The detector plays PeeTrigger as its signal in CrSignalPee once SetDogPissing is called.
		Go("LerpPatDetector").AddComponent<LerpPatDetector>().trigger = Go("PeeTrigger").AddComponent<BypassAudioSource>();
		// There is no first target; OptionTwo leads to Playback and OptionFour to Spinning.
		Navigation(null, "Playback", "Spinning");
	}

	// The parts that Playback and WeePlayVideo share; the logo and its sprites are set by each.
	static Image BuildVideo(PlaybackBaseScene playback, string next)
	{
		playback.VideoPlaybackRawImageObject = Go("VideoPlayback");
		playback.VideoPlaybackRawImageObject.AddComponent<RawImage>();
		playback.woofyFace = Dog("WoofyFace");
		playback.woofyFace.AddComponent<WoofyFace>();
		// The player object starts inactive.
		playback.DroidVideoPlayback = Go("DroidVideoPlayback", null, false);
		playback.DroidVideoPlayback.AddComponent<MediaPlayerCtrl>();
		var tag = Go("SloMoDogTag").AddComponent<DogTag>();
		// A slow-motion DogTag whose proxy, unlike Patting's, has no Rigidbody.
		tag.sloMo = true;
		tag.angleFind = Go("SloMoDogTagProxy");
		// The navigation is built here, so both Playback and WeePlayVideo get exactly one.
		Navigation(next);
		// Returned without a sprite; Show leaves sprite= out until the caller's scene sets one.
		return Go("Logo").AddComponent<Image>();
	}

	static void BuildPlayback()
	{
		var playback = Go("PlaybackScene").AddComponent<PlaybackScene>();
		playback.logo = BuildVideo(playback, "WeePlay");
		playback.standard = new Sprite { name = "LogoStandard" };
		playback.spanish = new Sprite { name = "LogoSpanish" };
		// The recorder object starts inactive.
		playback.iOSVideoRecorderObject = Go("iOSVideoRecorder", null, false);
		playback.iOSVideoRecorderObject.AddComponent<iVidCapPro>();
		var camera = Go("Main Camera");
		camera.AddComponent<Camera>();
		// Disabled, so PlayerLoop neither starts nor updates these three capture scripts until
		// they are enabled.
		camera.AddComponent<DroidVideoCapture>().enabled = false;
		camera.AddComponent<iVidCapProVideo>().enabled = false;
		camera.AddComponent<iVidCapProAudio>().enabled = false;
		Button("Pause", playback.Pause);
		Button("Unpause", playback.Unpause);
	}

	static void BuildWeePlay()
	{
		var weePlay = Go("WeePlayScene").AddComponent<WeePlayScene>();
		// The two buttons call this navigation directly: WeePlay leads to WeePlayVideo, and
		// Continue leads back to Spinning.
		var navigation = Navigation("WeePlayVideo", "Spinning");
		weePlay.weePlayText = Button("WeePlay", navigation.OptionOne);
		// The shadows are plain labels with no button on them.
		weePlay.weePlayShadow = Label("WeePlayShadow");
		weePlay.continueText = Button("Continue", navigation.OptionTwo);
		weePlay.continueShadow = Label("ContinueShadow");
	}

	static void BuildWeePlayVideo()
	{
		var weePlayVideo = Go("WeePlayVideoScene").AddComponent<WeePlayVideoScene>();
		// Like Playback, it leads on to WeePlay.
		weePlayVideo.logo = BuildVideo(weePlayVideo, "WeePlay");
		weePlayVideo.standard = new Sprite { name = "LogoStandard" };
		weePlayVideo.spanish = new Sprite { name = "LogoSpanish" };
		Button("PauseResume", weePlayVideo.PauseResume);
	}

	static void BuildSloMoCamera()
	{
		var image = Go("SloMoImage");
		image.AddComponent<RawImage>();
		((RectTransform)image.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
		// This scene builds no SceneNavigation.
		image.AddComponent<TestWebSloMoCapture>();
	}
}
