/*
 * The language service contract that GameInstaller binds: the current texts, the names of the
 * languages on offer, and a switch to another language by name.
 */
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public interface ILanguageService
	{
		Language Language { get; }

		IList<string> GetAvailableLanguages();

		void SetNewLanguage(string language);
	}
}
