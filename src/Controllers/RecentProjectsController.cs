/*
 * Lists the host's recent projects in a list box and refreshes them whenever the host reports that
 * the window is shown. The constructor populates the list first and then subscribes to the
 * facade's OnShowWindow event. DeInitialize removes that handler; until it is called, the facade
 * keeps a reference to this controller and keeps invoking it.
 */
using System.Windows.Controls;
using GarriTor.XTensions.WelcomeScreen.ActionItems;
using GarriTor.XTensions.WelcomeScreen.Interface;

namespace GarriTor.XTensions.WelcomeScreen.Controllers
{
    class RecentProjectsController : ListController
    {
        private QXPFacadeInterface mFacade;

        public RecentProjectsController(ListBox listBox, int language, QXPFacadeInterface facade) : base(listBox, language) 
        {
            mFacade = facade;

            PopulateListBox();
            mFacade.OnShowWindow += UpdateRecentProjectsList;
        }

        public void DeInitialize()
        {
            mFacade.OnShowWindow -= UpdateRecentProjectsList;

        }

        private void UpdateRecentProjectsList(bool showWindow)
        {
            if (showWindow)
            {
                Update(Language);
            }
        }
        #region implemented abstract members of ListController
        protected override ActionItem[] GetActionItems()
        {
            Project[] projList = mFacade.GetRecentProjects();

            // An empty recent-project list yields null, not an empty array.
            if (projList.Length > 0)
                return Utils.ConvertToActionItem(projList, mFacade);
            else
                return null;
        }
        #endregion
    }
}
