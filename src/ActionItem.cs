/*
 * Base for a selectable list entry that carries a title and an icon, with the action it performs
 * left to each subclass's Execute.
 */
using System;

namespace GarriTor.XTensions.WelcomeScreen
{
    public abstract class ActionItem
    {

        #region Private Variables

        private String mTitle;
        private Icon mIcon;
        
        #endregion //Private Variables

        #region Public Interface

        /// <summary>
        /// ListController calls this when the item is the single newly selected entry of its list
        /// box.
        /// </summary>
        public abstract void Execute();

        public ActionItem (String title)
        {
            mTitle = title;
        }

        public String Title
        {

            get { return mTitle; }
            set { mTitle = value; }

        }

        public Icon Icon
        {

            get { return mIcon; }
            set { mIcon = value; }

        }

        #endregion Public Interface

    }

}
