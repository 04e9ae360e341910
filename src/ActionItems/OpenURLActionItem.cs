/*
 * Menu entry that opens its link through the operating system shell with Process.Start; the icon
 * defaults to kCircleArrow.
 */
using System;
using System.Diagnostics;

namespace GarriTor.XTensions.WelcomeScreen.ActionItems
{
    class OpenURLActionItem : ActionItem
    {
        private string mLink;

        public OpenURLActionItem(string title, string link, Icon iconRef = Icon.kCircleArrow) : base(title) 
        {
            mLink = link;
            Icon = iconRef;
        }

        public override void Execute()
        {
            // Any exception from starting the link is discarded, so a bad link leaves the screen
            // as it was.
            try
            {
                Process.Start(mLink);
            }
            catch (Exception)
            {
            }
        }
    }
}
