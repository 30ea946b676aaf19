using System;
using System.IO;

namespace AlreNix
{
    public class Globals
    {
        public static int rootInterval = 1000; // MCI interval (ms)

        public static string nl = Environment.NewLine;
        public static string MS = "^1Brivimex^8: ";

        public static bool Locked = false;
        public static bool DBAccessible = true;
        public static int LastHistoryCount = 0;
        public static long StartupTimeBinary = DateTime.Now.ToBinary();
        public static string ServerName = "";

        public enum xAlign { left, center, right }
        public enum yAlign { top, middle, bottom }

        public static Helpers.ItObj StartupFileFolderCheck()
        {
            string text;

            if (File.Exists(Program.LogPath))
            {
                text = "Log file found: " + Program.LogPath;
            }
            else
            {
                File.Create(Program.LogPath).Close();
                text = "Log file created: " + Program.LogPath;
            }

            Processor.HistoryAdd("Start-up file/folder check", text);
            return new Helpers.ItObj("Start-up file/folder check", Brivimex.History.Count - 1);
        }
    }
}
