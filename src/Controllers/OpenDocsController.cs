/*
 * Fills a list box with one entry. That entry opens the documentation address reported by the host
 * facade and is labelled from the string resources of the current UI culture.
 */
using System.Windows.Controls;
using GarriTor.XTensions.WelcomeScreen.ActionItems;
using GarriTor.XTensions.WelcomeScreen.Interface;
using GarriTor.XTensions.WelcomeScreen.RSS;
using GarriTor.XTensions.WelcomeScreen.Resources;

namespace GarriTor.XTensions.WelcomeScreen.Controllers
{
    class OpenDocsController : ListController
    {

        #region Private Variables

        private QXPFacadeInterface mFacade;

        #endregion //Private Variables

        #region Constructors

        public OpenDocsController(QXPFacadeInterface facade, ListBox listBox, int language)
            : base(listBox, language)
        {
            mFacade = facade;
            // Called here, after mFacade is set, because GetActionItems needs the facade. The base
            // constructor runs before this body, so it cannot fill the list.
            PopulateListBox();
        }

        #endregion Constructors

        #region Protected Interface

        protected override ActionItem[] GetActionItems()
        {

            ActionItem[] items = new ActionItem[1];

            items [ 0 ] = new OpenURLActionItem ( StringResources.OpenDocumentationLabel, mFacade.GetDocumentationURL (), Icon.kFolder );

            return items;

        }

        #endregion //Protected Interface

    }
}
