/*
 * Fills a list box with the items of the first RSS channel that RSSManager holds for the RSS feed
 * category, this controller's section and its language.
 */
using System.Windows.Controls;
using GarriTor.XTensions.WelcomeScreen.RSS;
using System.Windows.Media.Animation;

namespace GarriTor.XTensions.WelcomeScreen.Controllers
{
    class RSSAnimationController : ListController
    {

        #region Private Variables

        /// <summary>
        /// Chooses which RSS channel section this list shows.
        /// </summary>
        private Section mSection;

        #endregion //Private Variables

        #region Constructors

        public RSSAnimationController ( ListBox listBox, Section section, int language ) : base ( listBox, language )
        {
            mSection = section;
            // Populated after mSection is set, because GetActionItems reads it.
            PopulateListBox ();
        }

        #endregion Constructors

        #region Protected Interface

        protected override ActionItem [] GetActionItems ()
        {

            RSSChannel [] rssFeeds = RSSManager.Instance.GetRSSChannel ( Category.RSSFeed, mSection, Utils.ConvertXPressLangToRSSLang ( Language ) );

            // If no channel matches, even after RSSManager falls back to language 0, this returns
            // null and the list's DataContext becomes null.
            if ( rssFeeds.Length > 0 )
            {
                return Utils.ConvertToActionItem ( rssFeeds [ 0 ] );
            }

            return null;

        }

        #endregion //Protected Interface

    }

}
