/*
 * Menu entry whose icon is the folder; running it asks the host facade to let the user browse for
 * a document and open it.
 */
using GarriTor.XTensions.WelcomeScreen.Interface;

namespace GarriTor.XTensions.WelcomeScreen.ActionItems
{
    class BrowseProjectActionItem : ActionItem
    {
        private QXPFacadeInterface mFacade;

        public BrowseProjectActionItem(QXPFacadeInterface facade, string title) : base(title)
        {
            mFacade = facade;
            Icon = Icon.kFolder;
        }

        public override void Execute()
        {
            mFacade.BrowseAndOpen();
        }
    }
}
