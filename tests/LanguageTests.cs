/*
 * Checks the language service as GameInstaller binds it: which languages it offers, that a chosen
 * language is stored in Prefs and read back by a new service, and how unknown languages and
 * missing keys fall back. Each test first sets persistentDataPath and dataPath, so each service
 * starts from a fresh store and either a given locales archive or none.
 */
using System.IO;
using AssemblyCSharp;
using UnityEngine;
using Xunit;
using Zenject;

public class LanguageTests
{
	/// <summary>
	/// Gives DiContainer.Inject a target with an [Inject] method, so the bound ILanguageService
	/// comes out the way the game's own receivers get it.
	/// </summary>
	class Receiver
	{
		public ILanguageService service;

		[Inject]
		void Construct(ILanguageService languageService) { service = languageService; }
	}

	// LanguageService as the game creates it: through GameInstaller's binding.
	static ILanguageService Service()
	{
		// Each call makes a new installer and container, so AsSingle yields a new service every
		// time, and only what was stored carries over between calls.
		var installer = new GameObject().AddComponent<GameInstaller>();
		installer.Container = new DiContainer();
		installer.InstallBindings();
		var receiver = new Receiver();
		installer.Container.Inject(receiver);
		return receiver.service;
	}

	[Fact]
	public void ShippedLanguagesAreChosenAndKept()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		// With no archive path, only the shipped English and Spanish are expected.
		Application.dataPath = null;

		var service = Service();
		Assert.Equal("Play", service.Language.PlayButton);
		Assert.Equal(new[] { "English", "Spanish" }, service.GetAvailableLanguages());

		service.SetNewLanguage("Spanish");
		Assert.Equal("Jugar", service.Language.PlayButton);
		// A fresh service already shows Spanish, so the choice must have been stored and read
		// back.
		Assert.Equal("Cᾶmara lenta", Service().Language.SlowMotionText);

		// An unknown name changes neither the current language nor the stored one.
		service.SetNewLanguage("Klingon");
		Assert.Equal("Jugar", service.Language.PlayButton);
		Assert.Equal("Spanish", Prefs.GetLanguageValue());
	}

	[Fact]
	public void MissingLanguageOrKeyFallsBackToEnglish()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Application.dataPath = Host.Archive("English\tPlayButton\tPlay", "English\tBackButton\tBack", "French\tPlayButton\tJouer");
		// German is stored but is not in the archive, so the new service falls back to English and
		// stores that instead.
		Prefs.SetLanguageValue("German");

		var service = Service();
		Assert.Equal("Play", service.Language.PlayButton);
		Assert.Equal("English", Prefs.GetLanguageValue());

		service.SetNewLanguage("French");
		Assert.Equal("Jouer", service.Language.PlayButton);
		// French lacks BackButton, so the English value is used; SpinPrompt is in neither language
		// and comes out as an empty string.
		Assert.Equal("Back", service.Language.BackButton);
		Assert.Equal("", service.Language.SpinPrompt);
	}
}
