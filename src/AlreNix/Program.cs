using System;
using System.Windows.Forms;
using System.IO;

namespace AlreNix
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Brivimex());
        }
        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            ManageUnhandledException(e.Exception);
        }
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ManageUnhandledException((Exception)e.ExceptionObject);
        }
        static void ManageUnhandledException(Exception E)
        {
            Processor.SendCrashMail(E);
        }
        internal static readonly string LogPath = Path.Combine(Application.StartupPath, "Log.txt");
    }
}
