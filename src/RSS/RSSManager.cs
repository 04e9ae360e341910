/*
 * Loads the welcome-screen feed channels once and answers channel queries by category, section and
 * language. It takes the channels from the first source in a fixed order that yields a document
 * that parses. That order is the configured feed, two addresses built from the host build version,
 * a fixed fallback address and an offline copy packed as a resource. Channels stay null until the
 * first query triggers the load. BuildVersion must be set before Instance is first read, because
 * only the constructor builds the queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;

namespace GarriTor.XTensions.WelcomeScreen.RSS
{
    class RSSManager
    {

        #region Private Constants

        private const string kRSSFeedFallback = "http://downloads.example/download/landingpage/WelcomeScreenFeeds.xml";
        private const string kPrefixString = "http://downloads.example/download/landingpage/WelcomeScreenFeeds";
        private const string kSuffixString = ".xml";
        private readonly Uri kRSSOfflineURI = new Uri ("pack://application:,,,/WelcomeScreenUI;component/Resources/offlineContent.xml", UriKind.Absolute);

        #endregion //Private Constants

        #region Private Variables

        private static RSSManager sInstance;
        private IEnumerable<RSSChannel> mChannels;
        /// <summary>
        /// Null until BuildVersion is set, then four hex digits.
        /// </summary>
        private static String sBuildVersion = null;
        /// <summary>
        /// Sources tried in order by InitializeChannels; the constructor builds this list once.
        /// </summary>
        private List<FeedLoader> mQueue;

        #endregion //Private Variables

        #region Private Constructors

        private RSSManager()
        {
            mQueue = new List<FeedLoader>();

            if (AppConfigManager.Instance.RSSFeed != null)
            {
                mQueue.Add(new FeedLoader(AppConfigManager.Instance.RSSFeed));
            }

            if (sBuildVersion != null)
            {
                mQueue.Add(new FeedLoader(kPrefixString + sBuildVersion + kSuffixString));
                // Uses only the first two hex digits; for example "0A12" gives
                // WelcomeScreenFeeds0A.xml, a shorter version prefix tried after the full one.
                mQueue.Add(new FeedLoader(kPrefixString + sBuildVersion.Substring(0, 2) + kSuffixString));
            }

            mQueue.Add(new FeedLoader(kRSSFeedFallback));
            mQueue.Add(new FeedLoader(kRSSOfflineURI));
        }

        #endregion //Private Constructors

        #region Public Interface

        public bool IsInitialized
        {

            get
            {

                if (Channels != null)
                {
                    return true;
                }

                return false;

            }

        }

        public IEnumerable<RSSChannel> Channels
        {

            get { return mChannels; }
            private set { mChannels = value; }

        }

        public static UInt32 BuildVersion
        {

            // Keeps the upper 16 bits as four uppercase hex digits; for example 0x0A123456 gives
            // "0A12".
            set { sBuildVersion = (value >> 16).ToString("X4"); }

        }

        public static RSSManager Instance
        {

            get
            {

                if ( sInstance == null)
                {
                    sInstance = new RSSManager ();
                }

                return sInstance;

            }

        }

        private void InitializeChannels()
        {

			// Stays null unless a source both loads and parses.
			XDocument document = null;
            foreach  (FeedLoader loader in mQueue)
            {
                try
                {
                    document = loader.GetDocument();
                    // Parsed here, so a feed whose channels don't parse falls through to the next source.
                    Channels = (from channel in document.Root.Elements("channel") select new RSSChannel(channel)).ToList();
                }
                catch (Exception) { document = null; }

                // A document that loaded and parsed ends the search. The catch nulls it on any
                // failure, including a missing root element.
                if (document != null)
                {
                    break;
                }

            }

            if (document == null)
            {
                // If every source fails, this leaves an empty list rather than null, so
                // IsInitialized becomes true and no further load is attempted.
                Channels = new List<RSSChannel>();
            }

        }

        public RSSChannel [] GetRSSChannel (Category category, Section section, Int32 language)
        {

            // Tries the requested language first and then language 0; for example, with no locale
            // 7 channel a request for 7 returns the locale 0 channels.
            RSSChannel [] retChannel = GetRSSChannelInternal ( category, section, language );

            if ( retChannel.Length == 0 )
            {
                retChannel = GetRSSChannelInternal ( category, section, 0 );
            }

            return retChannel;

        }

        private RSSChannel [] GetRSSChannelInternal(Category category, Section section, Int32 language)
        {

            // The first query of any kind performs the load, which reads URL sources
            // synchronously.
            if (!IsInitialized)
            {
                InitializeChannels ();
            }

            // All three keys must match. The result may be empty but is never null.
            return ( from channel in Channels where ( channel.Category == category && channel.Section == section && channel.Language == language ) select channel ).ToArray ();

        }

        #endregion //Public Interface

    }
}
