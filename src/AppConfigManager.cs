/*
 * Reads the optional RSS feed address from the WelcomeScreenConfig section of the application
 * configuration and exposes it through one lazily created AppConfigManager instance. The section
 * is read once, when that instance is built. RSSFeed gives null both when the section is absent
 * and when its value is empty, so callers need to test only for null.
 */
using System.Configuration;

namespace GarriTor.XTensions.WelcomeScreen
{
    public class WelcomeScreenConfig : ConfigurationSection
    {

        #region Public Interface

        /// <summary>
        /// Bound to the RSSFeed attribute of the section element.
        /// </summary>
        [ConfigurationProperty ("RSSFeed")]
        public string RSSFeed
        {

            get { return (string)this ["RSSFeed"]; }
            set { this ["RSSFeed"] = value; }

        }

        #endregion //Public Interface

    }

    public class AppConfigManager
    {

        #region Private Constants

        private const string kConfigSectionName = "WelcomeScreenConfig";

        #endregion //Private Constants

        #region Private Variables

        private static AppConfigManager sInstance;
        private WelcomeScreenConfig mConfig;

        #endregion //Private Variables

        #region Public Interface

        public string RSSFeed
        {

            get
            {

                // mConfig is null when the section is absent or is not a WelcomeScreenConfig,
                // because the constructor reads it with an as cast.
                if (mConfig != null && mConfig.RSSFeed != "")
                {
                    return mConfig.RSSFeed;
                }

                return null;

            }

        }

        public static AppConfigManager Instance
        {

            get
            {

                if (sInstance == null)
                {
                    sInstance = new AppConfigManager();
                }

                return sInstance;

            }

        }

        #endregion //Public Interface

        #region Constructors

        private AppConfigManager()
        {
            // Read once here; later changes to the configuration file are not seen by this
            // instance.
            mConfig = ConfigurationManager.GetSection (kConfigSectionName) as WelcomeScreenConfig;
        }

        #endregion //Constructors

    }

}
