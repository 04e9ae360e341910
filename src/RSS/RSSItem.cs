/*
 * Feed item that adds a media flag to the title and link read by RSSElement.
 */
using System;
using System.Xml.Linq;

namespace GarriTor.XTensions.WelcomeScreen.RSS
{
    public class RSSItem : RSSElement
    {

        #region Private Variables
        private Boolean mIsMedia;
        #endregion Private Variables

        #region Public Interface

        public Boolean IsMedia
        {

            get { return mIsMedia; }
            private set { mIsMedia = value; }

        }
        #endregion Public Interface

        #region Constructor

        public RSSItem (XElement node) : base (node)
        {

            XElement element = node.Element ("isMedia");
            if (element != null)
            {
                // Only the number 1 marks media; "0" or "2" give false. Non-numeric text throws,
                // which fails the whole channel.
                IsMedia = Int32.Parse (element.Value) == 1;
            }          

        }

        #endregion //Constructor

    }

}
