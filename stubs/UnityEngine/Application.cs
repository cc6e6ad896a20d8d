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
                string dir = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "minergame");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "cache"); } }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isLoadingLevel { get { return false; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static string version { get { return "1.0"; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string loadedLevelName { get; internal set; } = "";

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

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void Quit()
        {
            Host.QuitRequested = true;
            Host.SendQuit();
        }
        public static void LoadLevel(string name) { Scene.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Scene.RequestLoad(name); }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static float dpi { get { return 96f; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool fullScreen { get; set; }
        public static int sleepTimeout { get; set; }
        public static void SetResolution(int width, int height, bool fullscreen) { }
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
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static int systemMemorySize { get { return 4096; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
    }
}
