/*
 * Base for feed channels and items. It reads the title and link child elements of a node and
 * leaves either value null when its element is absent.
 */
using System;
using System.Xml.Linq;

namespace GarriTor.XTensions.WelcomeScreen.RSS
{
    public class RSSElement
    {

        #region Private Variables

        private String mTitle;
        private String mLink;

        #endregion

        #region Public Interface

        public String Title
        {

            get { return mTitle; }
            private set { mTitle = value; }

        }

        public String Link
        {

            get { return mLink; }
            private set { mLink = value; }

        }

        #endregion //Public Interface


        #region Constructor

        public RSSElement (XElement node)
        {

            XElement element = node.Element ("title");
            if (element != null)
            {
                // XElement.Value joins all descendant text, so any markup nested inside the title
                // is flattened into plain text.
                Title = element.Value;
            }

            element = node.Element ("link");
            if (element != null)
            {
                // Used as the target address when the item is turned into an action.
                Link = element.Value;
            }

        }

        #endregion // Constructor

    }

}
