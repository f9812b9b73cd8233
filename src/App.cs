using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Obsalin
{
    /// <summary>
    /// The program's data folder beside the program, and the places in it.
    /// </summary>
    public class App
    {
        public static readonly string DataFolder = Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyviTia")).FullName;
        public static readonly string PathSessions = Path.Combine(DataFolder, "Sessions") + Path.DirectorySeparatorChar;
        public static readonly List<Form> TranslateForms = new List<Form>();

        /// <summary>The tool's settings file (texts, keywords and lists).</summary>
        public string PathConfig => Path.Combine(DataFolder, "FrmSyviTia.json");

        public static void Debug(string message, string source)
        {
            lock (TranslateForms)
            {
                File.AppendAllText(Path.Combine(DataFolder, "debug.log"), $"{DateTime.Now:s} [{source}] {message}{Environment.NewLine}");
            }
        }
    }
}
