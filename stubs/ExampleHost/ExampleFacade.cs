// Stands in for the host application: the facade that the real host implements for the XTension.
using System;
using System.IO;
using GarriTor.XTensions.WelcomeScreen.Interface;

namespace GarriTor.XTensions.WelcomeScreen.ExampleHost
{
    class ExampleFacade : QXPFacadeInterface
    {

        #region Private Constants

        private const uint kVersion = 0x01000000;
        private const string kDocumentationURL = "http://downloads.example/documentation/";

        #endregion //Private Constants

        #region Private Variables

        private Project[] mRecentProjects;
        private UIPreferences mUIPreferences;

        #endregion //Private Variables

        #region Constructors

        public ExampleFacade(string[] projectPaths)
        {
            mRecentProjects = new Project[projectPaths.Length];
            for (int i = 0; i < projectPaths.Length; i++)
            {
                mRecentProjects[i].mName = Path.GetFileName(projectPaths[i]);
                mRecentProjects[i].mPath = projectPaths[i];
            }
            mUIPreferences.mShowWindow = true;
        }

        #endregion //Constructors

        #region QXPFacadeInterface

        public event ShowWindowDelegate OnShowWindow;
        public event LangaugeChangeDelegate OnLanguageChange;

        public void OpenProject(string path)
        {
            Console.WriteLine("OpenProject: " + path);
        }

        public void CreateNew(NewDocType type)
        {
            Console.WriteLine("CreateNew: " + type);
        }

        public void BrowseAndOpen()
        {
            Console.WriteLine("BrowseAndOpen");
        }

        public Project[] GetRecentProjects()
        {
            return mRecentProjects;
        }

        public UIPreferences GetUIPreferences()
        {
            return mUIPreferences;
        }

        public void SetUIPreferences(UIPreferences preferences)
        {
            mUIPreferences = preferences;
            Console.WriteLine("SetUIPreferences: mShowWindow = " + preferences.mShowWindow);
        }

        public uint GetXPressVersion()
        {
            return kVersion;
        }

        public string GetDocumentationURL()
        {
            return kDocumentationURL;
        }

        #endregion //QXPFacadeInterface

        #region Public Interface

        public void ShowWindow(bool showWindow)
        {
            OnShowWindow?.Invoke(showWindow);
        }

        public void ChangeLanguage(int language)
        {
            OnLanguageChange?.Invoke(language);
        }

        #endregion //Public Interface

    }
}
