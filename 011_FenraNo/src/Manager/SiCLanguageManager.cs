/*
 * Holds the language dictionaries that a program registers and translates string keys through them in the
 * current culture. A language dictionary is a XAML ResourceDictionary of strings: its neutral texts are the
 * <name>.xaml that its assembly carries as a manifest resource, and a culture's texts, where a program ships
 * them, are a loose <name>.xaml in the culture-named folder beside the program (de\, de-DE\), which replace the
 * neutral ones key by key, the language's before the specific culture's. The files are read as plain XML, so the
 * texts are at hand before any WPF application exists. Changing the culture reloads them and raises
 * CultureChanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml;

namespace FenraNo.Manager
{
    public static class SiCLanguageManager
    {
        private const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>
        /// The language of a dictionary assembly that names none with NeutralResourcesLanguageAttribute.
        /// </summary>
        private const string DefaultNeutralCulture = "en-US";

        private class SiCLanguageDictionary
        {
            public string AssemblyName;
            public string DictionaryName;
            public readonly Dictionary<string, string> Strings = new Dictionary<string, string>();
        }

        /// <summary>
        /// In the order registered; a key found in several is taken from the one registered last.
        /// </summary>
        private static readonly List<SiCLanguageDictionary> _dictionaries = new List<SiCLanguageDictionary>();

        private static CultureInfo _currentCulture = CultureInfo.CurrentUICulture;

        /// <summary>
        /// Raised after CurrentCulture has changed and the dictionaries have been reloaded.
        /// </summary>
        public static event EventHandler<CultureChangeEventArgs> CultureChanged;

        /// <summary>
        /// Sets the start-up culture without raising CultureChanged; an empty name keeps the system's UI culture.
        /// </summary>
        public static void Init(string culture)
        {
            _currentCulture = string.IsNullOrEmpty(culture) ? CultureInfo.CurrentUICulture : new CultureInfo(culture);
            _dictionaries.ForEach(Load);
        }

        public static CultureInfo CurrentCulture
        {
            get
            {
                return _currentCulture;
            }
            set
            {
                // Setting the culture already current changes nothing and raises nothing.
                if (value == null || value.Name == _currentCulture.Name)
                {
                    return;
                }

                _currentCulture = value;
                _dictionaries.ForEach(Load);
                CultureChanged?.Invoke(null, new CultureChangeEventArgs(value));
            }
        }

        /// <summary>
        /// Registers the dictionary dictionaryName.xaml of the assembly assemblyName and loads it for the current
        /// culture. A dictionary already registered is not added twice; one whose assembly is missing stays empty.
        /// </summary>
        public static void AddResourceDictionary(string assemblyName, string dictionaryName)
        {
            if (_dictionaries.Any(d => d.AssemblyName == assemblyName && d.DictionaryName == dictionaryName))
            {
                return;
            }

            var dictionary = new SiCLanguageDictionary { AssemblyName = assemblyName, DictionaryName = dictionaryName };
            Load(dictionary);
            _dictionaries.Add(dictionary);
        }

        /// <summary>
        /// The cultures the registered dictionaries have texts for: the neutral language of each dictionary
        /// assembly, then every culture folder beside the program that holds one of the dictionaries.
        /// </summary>
        public static IEnumerable<CultureInfo> AvailabileCultures
        {
            get
            {
                var cultures = new List<CultureInfo>();
                foreach (SiCLanguageDictionary dictionary in _dictionaries)
                {
                    Assembly assembly = LoadAssembly(dictionary.AssemblyName);
                    if (assembly != null)
                    {
                        var attribute = assembly.GetCustomAttributes(typeof(NeutralResourcesLanguageAttribute), false).FirstOrDefault() as NeutralResourcesLanguageAttribute;
                        AddCulture(cultures, string.IsNullOrEmpty(attribute?.CultureName) ? DefaultNeutralCulture : attribute.CultureName);
                    }
                }

                foreach (string directory in Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory))
                {
                    if (_dictionaries.Any(d => File.Exists(Path.Combine(directory, d.DictionaryName + ".xaml"))))
                    {
                        AddCulture(cultures, Path.GetFileName(directory));
                    }
                }

                return cultures;
            }
        }

        /// <summary>
        /// The text of key in the current culture; a key that no dictionary holds comes back unchanged.
        /// </summary>
        public static string TranslateString(string key)
        {
            for (int i = _dictionaries.Count - 1; i >= 0; i--)
            {
                if (_dictionaries[i].Strings.TryGetValue(key, out string text))
                {
                    return text;
                }
            }

            return key;
        }

        private static void AddCulture(List<CultureInfo> cultures, string name)
        {
            // Only a folder named after a known culture counts; the invariant culture has no name.
            CultureInfo culture = CultureInfo.GetCultures(CultureTypes.AllCultures)
                .FirstOrDefault(c => c.Name.Length > 0 && string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
            if (culture != null && !cultures.Any(c => c.Name == culture.Name))
            {
                cultures.Add(culture);
            }
        }

        private static void Load(SiCLanguageDictionary dictionary)
        {
            dictionary.Strings.Clear();

            Assembly assembly = LoadAssembly(dictionary.AssemblyName);
            using (Stream stream = assembly?.GetManifestResourceStream(dictionary.DictionaryName + ".xaml"))
            {
                if (stream != null)
                {
                    ReadStrings(stream, dictionary.Strings);
                }
            }

            // The language first (de), then the specific culture (de-DE), so the most specific text wins.
            var chain = new List<CultureInfo>();
            for (CultureInfo culture = _currentCulture; !string.IsNullOrEmpty(culture.Name); culture = culture.Parent)
            {
                chain.Insert(0, culture);
            }

            foreach (CultureInfo culture in chain)
            {
                string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, culture.Name, dictionary.DictionaryName + ".xaml");
                if (File.Exists(file))
                {
                    using (Stream stream = File.OpenRead(file))
                    {
                        ReadStrings(stream, dictionary.Strings);
                    }
                }
            }
        }

        private static Assembly LoadAssembly(string assemblyName)
        {
            try
            {
                return Assembly.Load(assemblyName);
            }
            catch (IOException)
            {
                // Not shipped with this program: its dictionaries have no texts.
                return null;
            }
        }

        /// <summary>
        /// Takes every element with an x:Key and text only, such as &lt;sys:String x:Key="IDS_A"&gt;Text&lt;/sys:String&gt;.
        /// </summary>
        private static void ReadStrings(Stream stream, Dictionary<string, string> strings)
        {
            var document = new XmlDocument();
            document.Load(stream);
            foreach (XmlElement element in document.GetElementsByTagName("*"))
            {
                string key = element.GetAttribute("Key", XamlNamespace);
                if (key.Length > 0 && !element.ChildNodes.OfType<XmlElement>().Any())
                {
                    strings[key] = element.InnerText;
                }
            }
        }
    }
}
