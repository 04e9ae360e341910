/*
 * Fills a list box and its title label from the application RSS feed for one screen section.
 * GetActionItems asks the RSSManager singleton for that section's channels, in the host language
 * converted to an RSS code. Only the first channel is used, for both the label text and the
 * entries.
 */
using GarriTor.XTensions.WelcomeScreen.RSS;
using System.Windows.Controls;
using GarriTor.XTensions.WelcomeScreen.ActionItems;

namespace GarriTor.XTensions.WelcomeScreen.Controllers
{
    class DynamicAreaController : ListController
    {
        private Section mSection;
        private Label mTitleLabel;

        public DynamicAreaController(ListBox listBox, int language, Label titleLabel, Section section) : base(listBox, language) 
        {
            mSection = section;
            mTitleLabel = titleLabel;

            PopulateListBox();
        }

        #region implemented abstract members of ListController

        protected override ActionItem[] GetActionItems()
        {
            RSSChannel[] channels = RSSManager.Instance.GetRSSChannel(Category.AppFeed, mSection, Utils.ConvertXPressLangToRSSLang(Language));
            ActionItem[] actionItem = null;
            if (channels.Length > 0)
            {
                mTitleLabel.Content = channels[0].Title;
                actionItem = Utils.ConvertToActionItem(channels[0]);
            }
            else
            {
                // With no channel the title is cleared and null is returned, not an empty array.
                mTitleLabel.Content = "";
            }

            return actionItem;
        }

        #endregion
    }
}
