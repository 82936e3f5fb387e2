/*
 * Finds .s7p and .s7f files in the folder that holds the running executable, and opens each one by
 * starting s7tgtopx.exe with "/e" and the quoted path. Main calls CheckInPlcFolder, which moves on
 * to RunLauncher only when at least one match exists and otherwise shows an error box. Any
 * exception, such as a failed process start, appears as a message box that also shows the
 * executable path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;

namespace S7_Launcher
{
    class Program
    {

        /// <summary>
        /// This must stay above getFilesWithExtensions because static initializers run in textual
        /// order, and that query reads this folder path.
        /// </summary>
        public static string rootPath { get; set; } = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// The query is lazy: each enumeration rescans the folder.
        /// </summary>
        public static IEnumerable<string> getFilesWithExtensions { get; set; } =

             Directory.GetFiles(rootPath, "*.*", SearchOption.TopDirectoryOnly)
                 .Where(s => s.EndsWith(".s7p", StringComparison.OrdinalIgnoreCase) || s.EndsWith(".s7f", StringComparison.OrdinalIgnoreCase));

        static void Main(string[] args)
        {
            try
            {

                CheckInPlcFolder();


            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message
                      + Environment.NewLine
                      + "C:\\Program Files (x86)\\Siemens\\Step7\\S7BIN\\s7tgtopx.exe", "S7 launcher Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static void CheckInPlcFolder()
        {
            // Count() runs the extension filter once here, and RunLauncher runs it again. Both
            // passes work over the file array that Directory.GetFiles read at type initialization.
            if (getFilesWithExtensions.Count() != 0)
            {
                RunLauncher();
            }
            else
            {
                MessageBox.Show("This Software must be run from PLC Project folder", "S7 launcher Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static void RunLauncher()
        {
            foreach (var s in getFilesWithExtensions)
            {
                // The quotes keep a path that contains spaces together as one argument.
                var arg = '"' + s + '"';

                Process.Start(new ProcessStartInfo()
                {
                    FileName = @"C:\Program Files (x86)\Siemens\Step7\S7BIN\s7tgtopx.exe",
                    Arguments = "/e " + arg,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true,
                    UseShellExecute = false

                });
            }
        }


    }
}
