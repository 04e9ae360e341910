/*
 * Menu entry bound to one new-document type and icon. Running it asks the stored host facade to
 * create a document of that type, for example NewDocType.kLibrary for a library.
 */
using GarriTor.XTensions.WelcomeScreen.Interface;

namespace GarriTor.XTensions.WelcomeScreen.ActionItems
{
    class CreateNewActionItem : ActionItem
    {
        private QXPFacadeInterface mFacade;
        private NewDocType mDocType;

        public CreateNewActionItem(string title, QXPFacadeInterface facade, NewDocType docType, Icon icon) : base(title) 
        {
            Icon = icon;

            mFacade = facade;
            mDocType = docType;
        }

        public override void Execute()
        {
            mFacade.CreateNew(mDocType);
        }
    }
}
