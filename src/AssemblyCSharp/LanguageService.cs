/*
 * Loads tab-separated localisation rows from a locales.txt in the app's packaged assets and builds
 * a Language object from them. The language stored in Prefs is used, or English when the stored
 * value is not a language in the file. Each string and string-list property of Language is filled
 * by reflection, matching property names to rows and taking English rows where the chosen language
 * has none. The constructor builds Language at once, and SetNewLanguage rebuilds it after saving a
 * valid choice. Every listing or rebuild rereads and reparses the whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace AssemblyCSharp
{
    public class LanguageService : ILanguageService
    {
        /// <summary>
        /// Serves as the fallback row set, and is written to Prefs when the stored choice is not in
        /// the file.
        /// </summary>
        private const string DefaultLanguage = "English";
        
        public LanguageService()
        {
            InitLanguages();
        }

        public Language Language { get; set; }

        public void SetNewLanguage(string language)
        {
            var availableLanguages = GetAvailableLanguages();

            // Only names that appear in the file's language column are accepted; any other value
            // leaves both Prefs and Language unchanged.
            if (availableLanguages.Any(x => x == language))
            {
                Prefs.SetLanguageValue(language);
                // The rebuild rereads the file and picks up the value just written to Prefs.
                InitLanguages();
            }
            else
            {
                Debug.Log("Incorrect language set");
            }
        }

        public IList<string> GetAvailableLanguages()
        {
            return GetAvailableLanguages(ReadLanguageLinesFromFile());
        }

        private void InitLanguages()
        {
            var allLanguageLines = ReadLanguageLinesFromFile();

            var availableLanguages = GetAvailableLanguages(allLanguageLines);

            var prefsLanguage = Prefs.GetLanguageValue();

            // For example on a first run, or when the stored language is no longer in the file,
            // Prefs is reset so later starts skip this step.
            if (!availableLanguages.Any(x => x == prefsLanguage))
            {
                Prefs.SetLanguageValue(DefaultLanguage);
                prefsLanguage = DefaultLanguage;
            }
            
            // English rows are gathered even when another language is chosen, because they fill
            // any properties that language lacks.
            var defaultLanguageLines = allLanguageLines.Where(x => x.Language == DefaultLanguage).ToList();
            
            if (prefsLanguage == DefaultLanguage)
            {
                Language = SetLanguageObject(defaultLanguageLines);
            }
            else
            {
                var correctLanguageLines = allLanguageLines.Where(x => x.Language == prefsLanguage).ToList();
                Language = SetLanguageObject(correctLanguageLines, defaultLanguageLines);
            }
        }

        /// <summary>
        /// For each public property of Language, a string takes the Value of the first matching row
        /// in the primary list, then the fallback, else empty with a log line. An
        /// IList&lt;string&gt; takes every matching row's Value in file order, with the same
        /// fallback. Properties of other types are logged and left unset.
        /// </summary>
        private Language SetLanguageObject(IList<LanguageLine> primaryLanguage, IList<LanguageLine> fallbackLanguage = null)
        {
            var language = new Language();
            var properties = language.GetType().GetProperties();
            foreach (var property in properties)
            {
                
                if (property.PropertyType == typeof(string))
                {
                    var value = string.Empty;
                    var line = primaryLanguage.FirstOrDefault(x => x.Property == property.Name);
                    
                    if (line == null && fallbackLanguage != null)
                    {
                        line = fallbackLanguage.FirstOrDefault(x => x.Property == property.Name);
                    }

                    if (line != null)
                    {
                        value = line.Value;
                    }
                    else
                    {
                        Debug.Log("ERROR: Language Property name : " + property.Name + " could not find corresponding value");
                    }
                    property.SetValue(language, value, null);
                } 
                else if (property.PropertyType.Name == typeof(IList<string>).Name)
                {
                    IList<string> value = new List<string>();
                    
                    var lines = primaryLanguage.Where(x => x.Property == property.Name).ToList();

                    // && binds before ||, so the fallback is used when the primary language has no
                    // rows for this property and a fallback was given.
                    if (lines == null || !lines.Any() && fallbackLanguage != null)
                    {
                        lines = fallbackLanguage.Where(x => x.Property == property.Name).ToList();
                    }

                    if (lines != null && lines.Any())
                    {
                        value = lines.Select(x => x.Value).ToList();
                    }
                    else
                    {
                        Debug.Log("Property name : " + property.Name + " could not find corresponding list");
                    }

                    // A list property with no rows in either language gets an empty list rather
                    // than null.
                    property.SetValue(language, value, null);
                }
                else
                {
                    Debug.Log("ERROR: Language Unknown Type Found " + property.PropertyType.Name);
                }
            }
            return language;
        }

        private IList<string> GetAvailableLanguages(IList<LanguageLine> languageLines)
        {
            // Distinct keeps first-seen order, so languages are listed in the order they first
            // appear in the file.
            return languageLines.Select(x => x.Language).Distinct().ToList();
        }

        private IList<LanguageLine> ReadLanguageLinesFromFile()
        {
            IList<LanguageLine> languageLines = new List<LanguageLine>();
            
            // Builds a path to locales.txt inside the application archive's assets folder, which
            // is read through WWW rather than a file stream.
            var path = @"jar:file://" + Application.dataPath + "!/assets/";
            path = Path.Combine(path, "locales.txt");
            var reader = new WWW(path);
            
            // Spins until the download finishes, blocking the calling thread; after that the whole
            // file is in reader.bytes.
            while (!reader.isDone)
            {
            }
            string line;
                    
            var file = new StreamReader(new MemoryStream(reader.bytes));
            reader.Dispose();
           
            using (file)
            {
                // The first row is a header and is not parsed.
                file.ReadLine(); //skip the first line
                    
                while ((line = file.ReadLine()) != null)
                {
                    // Empty fields are dropped, so a row with an empty column shifts later values
                    // left. A row with fewer than three fields, such as a blank line, makes
                    // LanguageLine throw and aborts the whole load.
                    var lineSplit = line.Split(new[] { "\t"}, StringSplitOptions.RemoveEmptyEntries);
                    var languageLine = new LanguageLine(lineSplit);
                    languageLines.Add(languageLine);
                }
                file.Close();
            }
            
           
            return languageLines;
        }

        public string GetRandom(IList<string> phrases)
        {
            // Range with int arguments excludes the upper bound, so the index runs from 0 to
            // Count-1; with an empty list the indexing fails.
            return phrases[UnityEngine.Random.Range(0, phrases.Count)];
        }
    }

    /// <summary>
    /// One parsed row, where column 0 is the language name, column 1 a Language property name and
    /// column 2 the text; any further columns are ignored.
    /// </summary>
    public class LanguageLine
    {
        public LanguageLine(string[] line)
        {
            if (line.Length < 3)
            {
                throw new Exception("Locales file format incorrect");
            }
            Language = line[0]; //language
            Property = line[1]; //field type
            Value = line[2]; //value
        }

        public string Language { get; set; }
        public string Property { get; set; }
        public string Value { get; set; }
    }
}
