/*
 * Menu entry for one recently used project, with the kProject icon. It keeps the project's path
 * and, when run, asks the host facade to open that path.
 */
using GarriTor.XTensions.WelcomeScreen.Interface;

namespace GarriTor.XTensions.WelcomeScreen.ActionItems
{
    class RecentProjectsActionItem : ActionItem
    {
        private QXPFacadeInterface mFacade;
        private string mProjPath;

        public RecentProjectsActionItem(string title, string projPath, QXPFacadeInterface facade) : base(title) 
        {
            mProjPath = projPath;
            mFacade = facade;

            Icon = Icon.kProject;
        }

        public override void Execute()
        {
            mFacade.OpenProject(mProjPath);
        }
    }
}
