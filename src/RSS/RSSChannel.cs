/*
 * Parses one feed channel element into a category, a locale number, a section and a list of items,
 * on top of the title and link that RSSElement reads. RSSManager matches channels on those three
 * keys. A missing category, locale or index element keeps its default value, which is the enum's
 * zero value or 0. Text that is present but does not parse throws from the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GarriTor.XTensions.WelcomeScreen.RSS
{
    public class RSSChannel : RSSElement
    {

        #region Private Variables

        private Category mCategory;
        private Int32 mLanguage;
        private Section mSection;

        private IEnumerable<RSSItem> mItems;

        #endregion

        #region Public Interface


        public Category Category
        {

            get { return mCategory; }
            private set { mCategory = value; }

        }

        public Int32 Language
        {

            get { return mLanguage; }
            private set { mLanguage = value; }

        }

        public Section Section
        {

            get { return mSection; }
            private set { mSection = value; }

        }

        public IEnumerable<RSSItem> Items
        {

            get { return mItems; }
            private set { mItems = value; }

        }

        #endregion // Public Interface

        #region Constructor

        public RSSChannel (XElement node)
            : base (node)
        {

            XElement element = node.Element ( "category" );
            if (element != null)
            {
                // Enum.Parse is case sensitive here and also accepts a numeric string, for example
                // "1".
                Category = ( Category ) Enum.Parse ( typeof ( Category ), element.Value );
            }

            element = node.Element ( "locale" );
            if (element != null)
            {
                // Locale 0 is what RSSManager falls back to when no channel matches the requested
                // language, so a channel without a locale element serves as that fallback.
                Language = Int32.Parse ( element.Value );
            }

            element = node.Element ( "index" );
            if (element != null)
            {
                Section = (Section)Enum.Parse (typeof ( Section ), element.Value);
            }

            // Parsed now, so an item that doesn't parse fails the channel while its feed is loaded.
            Items = ( from item in node.Elements ( "item" ) select new RSSItem ( item ) ).ToList ();


        }

        #endregion // Constructor

    }

}
