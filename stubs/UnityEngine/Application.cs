// Stand-in for the Unity engine's Application, Screen and SystemInfo (plain replacement; draws nothing).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                // Unlike Unity, which picks a per-platform folder from the company and product
                // names, this stub reads the GAME_DATA environment variable, falls back to a
                // folder under local application data, and creates the directory on every read.
                string dir = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "minergame");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage>
        {
            {"af", SystemLanguage.Afrikaans}, {"ar", SystemLanguage.Arabic}, {"eu", SystemLanguage.Basque},
            {"be", SystemLanguage.Belarusian}, {"bg", SystemLanguage.Bulgarian}, {"ca", SystemLanguage.Catalan},
            {"cs", SystemLanguage.Czech}, {"da", SystemLanguage.Danish}, {"nl", SystemLanguage.Dutch},
            {"en", SystemLanguage.English}, {"et", SystemLanguage.Estonian}, {"fo", SystemLanguage.Faroese},
            {"fi", SystemLanguage.Finnish}, {"fr", SystemLanguage.French}, {"de", SystemLanguage.German},
            {"el", SystemLanguage.Greek}, {"he", SystemLanguage.Hebrew}, {"hu", SystemLanguage.Hungarian},
            {"is", SystemLanguage.Icelandic}, {"id", SystemLanguage.Indonesian}, {"it", SystemLanguage.Italian},
            {"ja", SystemLanguage.Japanese}, {"ko", SystemLanguage.Korean}, {"lv", SystemLanguage.Latvian},
            {"lt", SystemLanguage.Lithuanian}, {"nb", SystemLanguage.Norwegian}, {"nn", SystemLanguage.Norwegian},
            {"no", SystemLanguage.Norwegian}, {"pl", SystemLanguage.Polish}, {"pt", SystemLanguage.Portuguese},
            {"ro", SystemLanguage.Romanian}, {"ru", SystemLanguage.Russian}, {"hr", SystemLanguage.SerboCroatian},
            {"sr", SystemLanguage.SerboCroatian}, {"sk", SystemLanguage.Slovak}, {"sl", SystemLanguage.Slovenian},
            {"es", SystemLanguage.Spanish}, {"sv", SystemLanguage.Swedish}, {"th", SystemLanguage.Thai},
            {"tr", SystemLanguage.Turkish}, {"uk", SystemLanguage.Ukrainian}, {"vi", SystemLanguage.Vietnamese},
        };

        public static SystemLanguage systemLanguage
        {
            get
            {
                string n = CultureInfo.CurrentUICulture.Name;
                if (string.IsNullOrEmpty(n)) return SystemLanguage.Unknown;
                string lower = n.ToLowerInvariant();
                if (lower.StartsWith("zh"))
                    return lower.Contains("hant") || lower.EndsWith("-tw") || lower.EndsWith("-hk") || lower.EndsWith("-mo")
                        ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                SystemLanguage l;
                return languages.TryGetValue(lower.Split('-')[0], out l) ? l : SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// Only logs the link; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static AsyncOperation LoadLevelAsync(string name) => Scene.RequestLoad(name);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values here; Unity reports the actual screen or window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                var bytes = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(bytes).ToLowerInvariant();
            }
        }
        public static string operatingSystem => RuntimeInformation.OSDescription;
    }
}
