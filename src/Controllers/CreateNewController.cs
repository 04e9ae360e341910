/*
 * Fills a list box with two fixed entries, new project and new library, and each one creates a
 * document of its type through the host facade. The base ListController receives the list box and
 * language, and this class supplies the items.
 */
using System.Windows.Controls;
using GarriTor.XTensions.WelcomeScreen;
using GarriTor.XTensions.WelcomeScreen.ActionItems;
using GarriTor.XTensions.WelcomeScreen.Resources;
using GarriTor.XTensions.WelcomeScreen.Interface;

namespace GarriTor.XTensions.WelcomeScreen.Controllers
{
    class CreateNewController : ListController
    {
        private QXPFacadeInterface mFacade;

        public CreateNewController(QXPFacadeInterface facade, ListBox listBox, int language) : base(listBox, language) 
        {
            mFacade = facade;

            // mFacade is assigned before PopulateListBox is called, so any item built from it
            // during population carries the facade.
            PopulateListBox();
        }

        #region implemented abstract members of ListController
        protected override ActionItem[] GetActionItems()
        {
            ActionItem[] actionItems = new ActionItem[2];

            actionItems[0] = new CreateNewActionItem(StringResources.ActionItemNewProject, mFacade, NewDocType.kProject, Icon.kProject);
            actionItems[1] = new CreateNewActionItem(StringResources.ActionItemNewLibrary, mFacade, NewDocType.kLibrary, Icon.kLibrary);
            return actionItems;
        }
        #endregion
    }
}
