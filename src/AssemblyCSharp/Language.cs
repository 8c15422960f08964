namespace AssemblyCSharp
{
	/// <summary>
	/// The texts of one language; LanguageService fills each property from the locale row of the
	/// same name.
	/// </summary>
	public class Language
	{
		public string SpinPrompt { get; set; }
		public string WobbleWarning { get; set; }
		public string SlowMotionText { get; set; }
		public string WarningText { get; set; }
		public string PlayButton { get; set; }
		public string SettingsButton { get; set; }
		public string PatPrompt { get; set; }
		public string TimePrompt { get; set; }
		public string TimesPrompt { get; set; }
		public string PrimePumpButton { get; set; }
		public string BackButton { get; set; }
		public string TriggerSettings { get; set; }
		public string TriggerSetting1 { get; set; }
		public string TriggerSetting2 { get; set; }
		public string TriggerSetting3 { get; set; }
		public string WeePlayButton { get; set; }
		public string ContinueButton { get; set; }
	}
}
