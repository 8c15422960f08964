/*
 * Drives the menu and settings scenes through Host's tap, pick and wait commands and checks the
 * texts and objects found by name. The tests cover the first-start warning, the way to the game
 * and to settings, choosing a language by flag or by carousel, and the trigger sound dropdown that
 * only Android shows. Host.Restart keeps persistentDataPath, so a choice stored there is checked
 * again after a new start.
 */
using AndroidAudioBypass;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuSettingsTests
{
	[Fact]
	public void MenuWarnsOnceAndLeadsToTheGameAndSettings()
	{
		Host.Start();
		Assert.Equal("Woofy pees water. Keep him away from electrics and only play outdoors.", Host.Text("WarningText"));
		// The menu buttons only appear after the warning is dismissed.
		Assert.Null(GameObject.Find("Play"));

		Host.Do("tap Dismiss", "wait 1");
		Assert.Equal("Play", Host.Text("Play"));
		Assert.Equal("Settings", Host.Text("Settings"));
		Assert.Equal(-300f, GameObject.Find("Woofy").transform.localPosition.y);

		Assert.Contains("Scene Settings", Host.Do("tap Settings"));
		Host.Do("tap Back");
		Assert.Null(GameObject.Find("Warning"));
		Assert.NotNull(GameObject.Find("Play"));

		// A leftover object with this name is expected to be gone once Play loads PrimePump.
		var runAmok = new GameObject("RunAmok(Clone)");
		Assert.Contains("Scene PrimePump", Host.Do("tap Play"));
		Assert.False(runAmok);
	}

	[Fact]
	public void FlagPicksTheLanguageForThisAndTheNextStart()
	{
		Host.Start();
		Host.Do("tap Dismiss", "tap Settings");
		Assert.NotNull(GameObject.Find("English"));
		// With the two shipped languages, each gets its own flag: there is no third flag and no
		// carousel.
		Assert.Null(GameObject.Find("Flag3"));
		Assert.Null(GameObject.Find("CarouselPanel"));

		// Tapping a flag reloads the Menu scene, now in Spanish.
		Assert.Contains("Scene Menu", Host.Do("tap Spanish"));
		Assert.Equal("Jugar", Host.Text("Play"));

		Host.Restart();
		Host.Do("tap Dismiss");
		Assert.Equal("Ajustes", Host.Text("Settings"));
	}

	[Fact]
	public void CarouselShowsForMoreThanThreeLanguages()
	{
		// Four languages are more than three, so the carousel replaces the flag panel and shows
		// one flag at a time, starting at English.
		Host.Start("--data", Host.Archive("English\tPlayButton\tPlay", "French\tPlayButton\tJouer", "German\tPlayButton\tSpielen", "Dutch\tPlayButton\tSpelen"));
		Host.Do("tap Dismiss", "tap Settings");
		Assert.Null(GameObject.Find("FlagPanel"));
		Assert.NotNull(GameObject.Find("English"));
		Assert.Null(GameObject.Find("French"));

		Host.Do("tap Next", "tap French");
		Assert.Equal("Jouer", Host.Text("Play"));

		Host.Do("tap Settings");
		Assert.NotNull(GameObject.Find("French"));
		Assert.Null(GameObject.Find("English"));
		// The order is English, French, German, Dutch: from French, one Previous gives English and
		// a second wraps round to Dutch.
		Host.Do("tap Previous", "tap Previous");
		Assert.NotNull(GameObject.Find("Dutch"));
	}

	[Fact]
	public void TriggerStreamIsPickedOnAndroidOnly()
	{
		Host.Start();
		Host.Do("tap Dismiss", "tap Settings");
		var dropdown = Object.FindObjectOfType<Dropdown>();
		// Option indexes are 0 Emote, 1 Alert, 2 Optimal, so "pick 2" below chooses Optimal.
		Assert.Equal(new[] { "Emote", "Alert", "Optimal" }, dropdown.options.ConvertAll(o => o.text));
		Assert.Equal("Trigger sound", Host.Text("TriggerText"));

		Host.Do("pick 2");
		Assert.Equal(DroidTriggerStreamEnum.Optimal, DroidTriggerStream.GetDroidTriggerStreamValue());
		// After leaving and coming back, the dropdown shows the stored choice again.
		Host.Do("pick 1", "tap Back", "tap Settings");
		Assert.Equal(1, Object.FindObjectOfType<Dropdown>().value);
		Assert.Equal(DroidTriggerStreamEnum.Alert, DroidTriggerStream.GetDroidTriggerStreamValue());

		// On iPhone the dropdown and its label are left out, while the rest of the settings
		// remain.
		Host.Restart("--platform", "IPhonePlayer");
		Host.Do("tap Dismiss", "tap Settings");
		Assert.Null(GameObject.Find("Dropdown"));
		Assert.Null(GameObject.Find("TriggerText"));
		Assert.Equal("Back", Host.Text("BackText"));
	}
}
