/*
 * Wraps an XML reader over either a URL or a WPF pack resource, and loads it into an XDocument on
 * request.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Windows;

namespace GarriTor.XTensions.WelcomeScreen.RSS
{
    public class FeedLoader
    {

        #region Private Variables

        private XmlReader mXMLReader;

        #endregion //Private Variables

        #region Constructors

        public FeedLoader ( String url )
        {
            XmlTextReader reader = new XmlTextReader ( url );
            // DTD processing is prohibited, so a feed that carries a DTD throws while loading.
            reader.DtdProcessing = DtdProcessing.Prohibit;
            mXMLReader = reader;
        }

        public FeedLoader ( Uri uri )
        {
            // Reads a resource stream, for example the offline feed packed into this assembly.
            mXMLReader = new XmlTextReader ( Application.GetResourceStream (uri).Stream );
        }

        #endregion //Constructors

        #region Public Interface

        public XDocument GetDocument ()
        {
            // The reader is disposed when loading ends, whether it succeeds or throws.
            using (mXMLReader)
            {
                return XDocument.Load(mXMLReader);
            }
        }

        #endregion //Public Interface

    }

}
