using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace TianMaoTaoBao_WholePage.common
{
    public static class Helper
    {
        private static readonly object settingsLock = new object();

        /// <summary>
        /// The settings store: key=value lines in Config.ini in the working folder.
        /// </summary>
        private static string SettingsFile
        {
            get { return Path.Combine(Directory.GetCurrentDirectory(), "Config.ini"); }
        }

        public static string GetValue(string key)
        {
            lock (settingsLock)
            {
                string value;
                return ReadSettings().TryGetValue(key, out value) ? value : "";
            }
        }

        public static void SaveValue(string key, string value)
        {
            lock (settingsLock)
            {
                Dictionary<string, string> settings = ReadSettings();
                settings[key] = (value ?? "").Replace("\r", "").Replace("\n", "");
                File.WriteAllLines(SettingsFile, settings.Select(kv => kv.Key + "=" + kv.Value));
            }
        }

        private static Dictionary<string, string> ReadSettings()
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            if (File.Exists(SettingsFile))
            {
                foreach (string line in File.ReadAllLines(SettingsFile))
                {
                    int i = line.IndexOf('=');
                    if (i > 0)
                    {
                        settings[line.Substring(0, i)] = line.Substring(i + 1);
                    }
                }
            }
            return settings;
        }

        /// <summary>
        /// Returns prefix + the text between the occurrence-th qian and the hou after it +
        /// suffix, trimmed, or "" when either marker is not found. ignoreCase 1 matches the
        /// markers without regard to case.
        /// </summary>
        public static string GetZhongjianStr(string str, string qian, string hou, string prefix, string suffix, int occurrence, int ignoreCase)
        {
            StringComparison cmp = ignoreCase == 1 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            int start = -1;
            for (int n = 0; n < Math.Max(occurrence, 1); n++)
            {
                start = str.IndexOf(qian, start < 0 ? 0 : start, cmp);
                if (start < 0)
                {
                    return "";
                }
                start += qian.Length;
            }
            int end = str.IndexOf(hou, start, cmp);
            if (end < 0)
            {
                return "";
            }
            return (prefix + str.Substring(start, end - start) + suffix).Trim();
        }

        /// <summary>
        /// Ends every process of that name, this one included. Under Mono a program runs as
        /// "mono path\name.exe", and a path written with '\\' hides the name from Mono.
        /// </summary>
        public static void KillProcess(string name)
        {
            foreach (Process p in Process.GetProcesses())
            {
                try
                {
                    string cmdline = "/proc/" + p.Id + "/cmdline";
                    if (p.ProcessName == name || (File.Exists(cmdline) && File.ReadAllText(cmdline).Split('\0').Any(arg => arg.Split('/', '\\').Last() == name + ".exe")))
                    {
                        p.Kill();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Seconds since 1970-01-01 UTC.
        /// </summary>
        public static string GetTimeStamp(DateTime time)
        {
            return ((long)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString();
        }
    }

    /// <summary>
    /// The same settings store as Helper, under the name PurchaseForm2 uses.
    /// </summary>
    public static class INIhelp
    {
        public static void SetValue(string key, string value)
        {
            Helper.SaveValue(key, value);
        }
    }
}
