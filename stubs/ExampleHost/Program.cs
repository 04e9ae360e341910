// Stands in for the host application: it loads the welcome screen as the real host does and
// raises the facade's events from console commands (show, hide, lang N, quit).
using System;
using System.IO;
using System.Threading;
using System.Windows.Threading;
using GarriTor.XTensions.WelcomeScreen.Controllers;

namespace GarriTor.XTensions.WelcomeScreen.ExampleHost
{
    static class Program
    {

        #region Private Constants

        private const string kArgumentsKey = "ExampleHost.Arguments";

        #endregion //Private Constants

        #region Entry Point

        /// <summary>
        /// UIController sets Application.ResourceAssembly, which WPF allows only where there is no
        /// managed entry assembly, so the welcome screen runs in a second AppDomain.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Utils.LogException appends to this folder; the host's installer creates it.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Fabrikam", "Log"));

            AppDomain domain = AppDomain.CreateDomain("WelcomeScreen", null, AppDomain.CurrentDomain.SetupInformation);
            domain.SetData(kArgumentsKey, args);
            domain.DoCallBack(RunWelcomeScreen);
        }

        #endregion //Entry Point

        #region Private Helpers

        private static void RunWelcomeScreen()
        {
            ExampleFacade facade = new ExampleFacade((string[])AppDomain.CurrentDomain.GetData(kArgumentsKey));
            new UIController(facade, IntPtr.Zero);

            if (facade.GetUIPreferences().mShowWindow)
            {
                facade.ShowWindow(true);
            }

            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
            Thread commandReader = new Thread(() => ReadCommands(facade, dispatcher));
            commandReader.IsBackground = true;
            commandReader.Start();

            Dispatcher.Run();
        }

        private static void ReadCommands(ExampleFacade facade, Dispatcher dispatcher)
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                int language;

                if (words.Length == 1 && words[0] == "quit")
                {
                    break;
                }
                else if (words.Length == 1 && (words[0] == "show" || words[0] == "hide"))
                {
                    bool showWindow = words[0] == "show";
                    dispatcher.BeginInvoke(new Action(() => facade.ShowWindow(showWindow)));
                }
                else if (words.Length == 2 && words[0] == "lang" && Int32.TryParse(words[1], out language))
                {
                    dispatcher.BeginInvoke(new Action(() => facade.ChangeLanguage(language)));
                }
                else
                {
                    Console.WriteLine("Commands: show, hide, lang N, quit");
                }
            }

            dispatcher.BeginInvoke(new Action(dispatcher.InvokeShutdown));
        }

        #endregion //Private Helpers

    }
}
