/*
 * Contract between the welcome screen and the host application, plus the plain data it passes.
 * Action items and controllers call its methods to open, create or browse documents and to read
 * recent projects. They also subscribe to its events for window visibility and language changes.
 */
namespace GarriTor.XTensions.WelcomeScreen.Interface
{
    public struct UIPreferences
    {
        public bool mShowWindow;
    };

    public struct Project
    {
        public string mName;
        public string mPath;
    };

    public enum NewDocType {
        kProject = 0,
        kLibrary = 1
    }

    public delegate void ShowWindowDelegate(bool showWindow);
    public delegate void LangaugeChangeDelegate(int language);

    public interface QXPFacadeInterface
    {
        event ShowWindowDelegate OnShowWindow;
        event LangaugeChangeDelegate OnLanguageChange;
        void OpenProject(string path);
        void CreateNew(NewDocType type);
        void BrowseAndOpen();
        Project[] GetRecentProjects();
        UIPreferences GetUIPreferences();
        void SetUIPreferences(UIPreferences preferences);
        uint GetXPressVersion();
        string GetDocumentationURL();
    }
}
