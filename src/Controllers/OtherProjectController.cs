/*
 * Fills a list box with a single entry that lets the user browse for and open another project
 * through the host facade. The entry's title is the localized other-projects label, and the facade
 * is stored before PopulateListBox runs.
 */
using System.Windows.Controls;
using GarriTor.XTensions.WelcomeScreen.Interface;
using GarriTor.XTensions.WelcomeScreen.ActionItems;
using GarriTor.XTensions.WelcomeScreen.Resources;

namespace GarriTor.XTensions.WelcomeScreen.Controllers
{
    class OtherProjectController : ListController
    {
        private QXPFacadeInterface mFacade;

        public OtherProjectController(QXPFacadeInterface facade, ListBox listBox, int language) : base(listBox, language) 
        {
            mFacade = facade;

            PopulateListBox();
        }

        #region implemented abstract members of ListController
        protected override ActionItem[] GetActionItems()
        {
            ActionItem[] actionItems = new ActionItem[1];
            actionItems[0] = new BrowseProjectActionItem(mFacade, StringResources.LabelOtherProjects);
            return actionItems;
        }
        #endregion
    }
}
