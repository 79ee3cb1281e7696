using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace LiaoTianFu
{
    public static class Program
    {
        /// <summary>
        /// The start arguments, which timer3 checks.
        /// </summary>
        public static List<string> args_list = new List<string>();

        public static AppInfo appInfo = new AppInfo();

        [STAThread]
        static void Main(string[] args)
        {
            args_list.AddRange(args);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }

    /// <summary>
    /// The embedded chat windows' handles, by shop.
    /// </summary>
    public class AppInfo
    {
        public Dictionary<string, nint> dic_jubing = new Dictionary<string, nint>();

        /// <summary>
        /// Writes shop=handle lines to appInfo.ini in the working folder.
        /// </summary>
        public void Save()
        {
            File.WriteAllLines(Path.Combine(Directory.GetCurrentDirectory(), "appInfo.ini"), dic_jubing.Select(kv => kv.Key + "=" + kv.Value));
        }
    }
}
