// Stand-in for Unity Localization (UnityEngine.Localization.Settings): the locale list, the selected locale and the string tables, read from StreamingAssets/Localization.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine.Localization.Tables;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.Localization.Settings
{
    public class LocalesProvider
    {
        public List<Locale> Locales { get; } = new List<Locale>();

        public Locale GetLocale(LocaleIdentifier id)
        {
            foreach (Locale locale in Locales)
            {
                if (locale.Identifier.Equals(id))
                    return locale;
            }
            return null;
        }

        public Locale GetLocale(string code)
        {
            return GetLocale(new LocaleIdentifier(code));
        }
    }

    public class LocalizedStringDatabase
    {
        private readonly Dictionary<string, Dictionary<string, string>> m_Tables = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        internal void Clear()
        {
            m_Tables.Clear();
        }

        /// <summary>
        /// Tables load lazily from a table_code.json file under DataFolder and are cached by that
        /// name, with a missing file cached as null; Unity loads string tables through Addressables
        /// instead.
        /// </summary>
        internal Dictionary<string, string> GetTableEntries(string table, Locale locale)
        {
            if (string.IsNullOrEmpty(table) || locale == null)
                return null;
            string key = table + "_" + locale.Identifier.Code;
            if (m_Tables.TryGetValue(key, out Dictionary<string, string> entries))
                return entries;
            entries = null;
            string file = Path.Combine(LocalizationSettings.DataFolder, key + ".json");
            if (File.Exists(file))
            {
                entries = new Dictionary<string, string>();
                foreach (KeyValuePair<string, JToken> pair in JObject.Parse(File.ReadAllText(file)))
                    entries[pair.Key] = (string)pair.Value;
            }
            m_Tables[key] = entries;
            return entries;
        }

        public string GetLocalizedString(TableReference tableReference, TableEntryReference tableEntryReference, Locale locale = null)
        {
            return GetLocalizedString(tableReference, tableEntryReference, null, locale);
        }

        public string GetLocalizedString(TableReference tableReference, TableEntryReference tableEntryReference, IList<object> arguments, Locale locale = null)
        {
            LocalizationSettings.EnsureLoaded();
            string table = tableReference.TableCollectionName;
            string key = tableEntryReference.Key;
            // An entry given only by KeyId has a null Key, so it yields an empty string here;
            // Unity resolves entries by key id as well.
            if (key == null)
                return "";
            string value = Lookup(table, key, locale ?? LocalizationSettings.SelectedLocale);
            // A missing entry falls back to ProjectLocale and then to the key itself, whereas
            // Unity by default returns a missing-translation message.
            if (value == null)
                value = Lookup(table, key, LocalizationSettings.ProjectLocale) ?? key;
            // Only string.Format runs here, with no Smart Format, and a FormatException leaves the
            // text unformatted.
            if (arguments != null && arguments.Count > 0)
            {
                try
                {
                    object[] args = new object[arguments.Count];
                    arguments.CopyTo(args, 0);
                    value = string.Format(value, args);
                }
                catch (FormatException)
                {
                }
            }
            return value;
        }

        private string Lookup(string table, string key, Locale locale)
        {
            Dictionary<string, string> entries = GetTableEntries(table, locale);
            return entries != null && entries.TryGetValue(key, out string value) ? value : null;
        }
    }

    public class LocalizationSettings
    {
        private static LocalizationSettings s_Instance;
        private static string s_LoadedFolder;
        private static Locale s_Selected;
        private static readonly LocalesProvider s_Locales = new LocalesProvider();
        private static readonly LocalizedStringDatabase s_StringDatabase = new LocalizedStringDatabase();

        public static event Action<Locale> SelectedLocaleChanged;

        public static LocalizationSettings Instance
        {
            get
            {
                EnsureLoaded();
                return s_Instance;
            }
        }

        internal static string DataFolder => Path.Combine(Application.streamingAssetsPath ?? "", "Localization");

        public static AsyncOperationHandle<LocalizationSettings> InitializationOperation => new AsyncOperationHandle<LocalizationSettings>(Instance);

        public static LocalesProvider AvailableLocales
        {
            get
            {
                EnsureLoaded();
                return s_Locales;
            }
        }

        public static LocalizedStringDatabase StringDatabase
        {
            get
            {
                EnsureLoaded();
                return s_StringDatabase;
            }
        }

        public static Locale ProjectLocale
        {
            get
            {
                EnsureLoaded();
                return s_Locales.Locales.Count > 0 ? s_Locales.Locales[0] : null;
            }
        }

        public static Locale SelectedLocale
        {
            get
            {
                EnsureLoaded();
                return s_Selected;
            }
            set
            {
                EnsureLoaded();
                if (value == s_Selected)
                    return;
                s_Selected = value;
                SelectedLocaleChanged?.Invoke(value);
            }
        }

        /// <summary>
        /// The first locale read becomes both ProjectLocale and SelectedLocale, or an added English
        /// locale does when none is read; Unity takes these from its settings asset and its startup
        /// selectors.
        /// </summary>
        internal static void EnsureLoaded()
        {
            string folder = DataFolder;
            if (s_Instance != null && folder == s_LoadedFolder)
                return;
            s_Instance = new LocalizationSettings();
            s_LoadedFolder = folder;
            s_StringDatabase.Clear();
            s_Locales.Locales.Clear();
            string file = Path.Combine(folder, "locales.json");
            if (File.Exists(file))
            {
                foreach (JToken item in JArray.Parse(File.ReadAllText(file)))
                {
                    string code = item.Type == JTokenType.String ? (string)item : (string)item["code"];
                    if (string.IsNullOrEmpty(code))
                        continue;
                    string localeName = item.Type == JTokenType.Object ? (string)item["name"] : null;
                    s_Locales.Locales.Add(new Locale { Identifier = new LocaleIdentifier(code), LocaleName = localeName ?? code });
                }
            }
            if (s_Locales.Locales.Count == 0)
                s_Locales.Locales.Add(new Locale { Identifier = new LocaleIdentifier("en"), LocaleName = "English (en)" });
            s_Selected = s_Locales.Locales[0];
        }
    }
}
