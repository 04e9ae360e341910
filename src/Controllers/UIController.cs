/*
 * Owns the host application's welcome window. It builds the LandingPage and all of its list
 * controllers lazily on first use, shows or hides the window on the facade's show events, and
 * relocalizes everything when the language changes. Initialized checks the window and controller
 * fields as a group, and closing the window clears them, so the next show builds a fresh window.
 * Preferences are re-read from the facade on each show event and written back when the don't-show
 * check box is clicked. The constructor hooks the facade events and hands the host version to
 * RSSManager, whose constructor uses it to build version-specific feed addresses.
 */
using System;
using GarriTor.XTensions.WelcomeScreen.RSS;
using GarriTor.XTensions.WelcomeScreen.Interface;
using GarriTor.XTensions.WelcomeScreen.UI;
using System.Windows.Interop;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using GarriTor.XTensions.WelcomeScreen.Resources;
using System.Resources;


namespace GarriTor.XTensions.WelcomeScreen.Controllers
{
    public class UIController
    {

        #region Private Constants

        /// <summary>
        /// Index of the window's user-data slot for SetWindowLong; -21 is GWL_USERDATA in the Win32
        /// API.
        /// </summary>
        private const Int32 kGWLUserData = -21;
        /// <summary>
        /// Value written into that slot once the window has a native handle.
        /// </summary>
        private const Int32 kWindowSignature = 0x52435357;

        #endregion //Private Constants

        #region Private Variables

        /// <summary>
        /// True until preferences are first fetched. ResetPreferences sets it again, so the next
        /// LandingPageInstance read re-fetches them.
        /// </summary>
        private bool mPreferencesOutdated = true;
        private LandingPage mLandingPage = null;
        private QXPFacadeInterface mFacade = null;
        private IntPtr mXPressHWND = IntPtr.Zero;
        private WindowInteropHelper mInteropHelper = null;

        private RSSAnimationController mRSSAncCntlr = null;
        private RecentProjectsController mRecentProjCntlr = null;
        private OtherProjectController mOtherProjectCntlr = null;
        private OpenDocsController mOpenDocsCntlr = null;
        private CreateNewController mCreateNewCntlr = null;
        private DynamicAreaController mDynAreaSection1 = null;
        private DynamicAreaController mDynAreaSection2 = null;

        private UIPreferences mUIPreferences;

        /// <summary>
        /// Starts at 0. LanguageChangeHandler updates it only after the page and the controllers
        /// have been relocalized.
        /// </summary>
        private Int32 mCurrentUILanguage;

        #endregion //Private Variables

        #region Private Properties

        /// <summary>
        /// Reading this builds the window and controllers when any of them is missing, then
        /// refreshes the check box from the facade preferences if they are marked outdated. Setting
        /// it only replaces the window reference.
        /// </summary>
        protected LandingPage LandingPageInstance
        {

            get
            {

                if (!Initialized)
                {
                    Initialize();
                }

                if (mPreferencesOutdated)
                {
                    mUIPreferences = mFacade.GetUIPreferences();
                    // The check box shows the inverse of mShowWindow: checked means the window
                    // should not be shown.
                    mLandingPage.mCheckBoxDontShow.IsChecked = !mUIPreferences.mShowWindow;
                    mPreferencesOutdated = false;
                }

                return mLandingPage;

            }

            set
            {
                mLandingPage = value;
            }

        }

        #endregion //Private Properties

        #region Constructors

        public UIController (QXPFacadeInterface facade, IntPtr xpressHWND)
        {

            try
            {

                // Set so that WPF resolves application resources against this assembly.
                Application.ResourceAssembly = Assembly.GetExecutingAssembly();

                mFacade = facade;
                mXPressHWND = xpressHWND;
                mFacade.OnShowWindow += new ShowWindowDelegate(ShowWindowHandler);
                mFacade.OnLanguageChange += new LangaugeChangeDelegate(LanguageChangeHandler);
                RSSManager.BuildVersion = mFacade.GetXPressVersion();

            }
            catch (Exception e)
            {
                // Logged, then rethrown so the failure still reaches the caller.
                Utils.LogException(e);
                throw;
            }

        }

        #endregion //Constructor

        #region Handlers

        private void LandingPageLoaded (object sender, RoutedEventArgs e)
        {
            // The handle is zero if the window has no native handle yet, and marking is skipped in
            // that case.
            if (mInteropHelper.Handle != IntPtr.Zero)
            {
                NativeMethods.SetWindowLong(mInteropHelper.Handle, kGWLUserData, kWindowSignature);
            }

        }

        private void LandingPageClosed (Object sender, EventArgs eventArgs)
        {
            // Reached only when LandingPage lets the close go through, that is, when the
            // don't-show box is not explicitly unchecked.
            DeInitialize();
        }

        private void ResetPreferences()
        {
            mPreferencesOutdated = true;
        }

        private void ResetControllers()
        {
            // The recent-projects controller is the only one given a DeInitialize call before
            // being dropped.
            mRecentProjCntlr.DeInitialize ();
            mRSSAncCntlr = null;
            mOtherProjectCntlr = null;
            mOpenDocsCntlr = null;
            mRecentProjCntlr = null;
            mCreateNewCntlr = null;
            mDynAreaSection1 = null;
            mDynAreaSection2 = null;
        }

        private void CheckBoxClicked(Object sender, RoutedEventArgs eventArgs)
        {
            // IsChecked is a nullable bool. Only an explicit false turns showing on, so an
            // indeterminate box counts as don't show.
            mUIPreferences.mShowWindow = ( ( sender as CheckBox ).IsChecked == false );
            mFacade.SetUIPreferences ( mUIPreferences );
        }

        #endregion Handlers

        #region External Interface

        public bool Initialized
        {

            get
            {

                // Any null field, for example after DeInitialize, makes LandingPageInstance
                // rebuild everything.
                return ( mLandingPage != null &&
                       mRSSAncCntlr != null &&
                       mOtherProjectCntlr != null &&
                       mRecentProjCntlr != null &&
                       mCreateNewCntlr != null &&
                       mDynAreaSection1 != null &&
                       mDynAreaSection2 != null &&
                       mOpenDocsCntlr != null
                       );

            }

        }
           
        private void Initialize()
        {

            mLandingPage = new LandingPage();
            mInteropHelper = new WindowInteropHelper(mLandingPage);
            // Owned by the host window, so the page stays above the host and minimizes with it.
            mInteropHelper.Owner = mXPressHWND;
            mLandingPage.Closed += new EventHandler (LandingPageClosed);
            mLandingPage.Loaded += new RoutedEventHandler (LandingPageLoaded);
            mLandingPage.mCheckBoxDontShow.Click += new RoutedEventHandler(CheckBoxClicked);

            // The RSS controller fills its list in its constructor, so building it here makes
            // RSSManager load the feeds if no earlier query has done so.
            mRSSAncCntlr = new RSSAnimationController(mLandingPage.mRSSAnnouncements, Section.SectionA, mCurrentUILanguage);
            mOtherProjectCntlr = new OtherProjectController(mFacade, mLandingPage.mListBoxOtherProjects, mCurrentUILanguage);
            mOpenDocsCntlr = new OpenDocsController(mFacade, mLandingPage.mDocumentation, mCurrentUILanguage);
            mRecentProjCntlr = new RecentProjectsController(mLandingPage.mListBoxRecentProjects, mCurrentUILanguage, mFacade);
            mCreateNewCntlr = new CreateNewController(mFacade, mLandingPage.mListBoxCreateNew, mCurrentUILanguage);
            mDynAreaSection1 = new DynamicAreaController(mLandingPage.mListBoxZoneA, mCurrentUILanguage, mLandingPage.mLabelZoneA, Section.SectionA);
            mDynAreaSection2 = new DynamicAreaController(mLandingPage.mListBoxZoneB, mCurrentUILanguage, mLandingPage.mLabelZoneB, Section.SectionB);

        }

        private void DeInitialize()
        {
            // Setting the property skips the lazy getter and only clears the reference.
            LandingPageInstance = null;
            mInteropHelper = null;
            ResetControllers();
            // Marks the preferences stale, so a rebuilt window re-reads them.
            ResetPreferences();
        }

        public void ShowWindowHandler(bool showWindow)
        {

            try
            {

                // Preferences are re-read on every show or hide request through the
                // LandingPageInstance getter below.
                ResetPreferences();
                if (showWindow)
                {
                    LandingPageInstance.FadeIn();
                }
                else
                {
                    // Hiding also goes through the getter, so a hide request made while no window
                    // exists builds one first.
                    LandingPageInstance.FadeOut();
                }

            }
            catch (Exception e)
            {
                Utils.LogException(e);
                throw;
            }

        }

        private void LanguageChangeHandler(Int32 language)
        {

            try
            {

                // Repeated notifications for the same language do nothing.
                if (mCurrentUILanguage != language)
                {
                    // The culture is switched first, so the page and the controllers read their
                    // strings in the new language.
                    StringResources.Culture = Utils.ConvertXpressLangToUILang(language);
                    UpdateLandingPage(language);
                    UpdateControllers(language);
                    // Stored last, because UpdateLandingPage and UpdateControllers compare against
                    // the old value and would skip their work if it already equalled the new one.
                    mCurrentUILanguage = language;
                }

            }
            catch (Exception e)
            {
                Utils.LogException(e);
                throw;
            }

        }

        #endregion //External Interface

        #region Private Helpers

        private void UpdateControllers(Int32 language)
        {

            if (language != mCurrentUILanguage )
            {

                // Before the window exists there is nothing to update; Initialize later builds the
                // controllers with mCurrentUILanguage.
                if (Initialized)
                {

                    mRSSAncCntlr.Update(language);
                    mOtherProjectCntlr.Update(language);
                    mOpenDocsCntlr.Update(language);
                    mRecentProjCntlr.Update(language);
                    mCreateNewCntlr.Update(language);
                    mDynAreaSection1.Update(language);
                    mDynAreaSection2.Update(language);

                }

            }

        }

        private void UpdateLandingPage(Int32 language)
        {

            if (language != mCurrentUILanguage)
            {

                // With no window yet, a new LandingPage reads the current culture in its own
                // constructor.
                if (mLandingPage != null)
                {
                    mLandingPage.UpdateLocalizedContent();
                }

            }

        }

        #endregion //Private Helpers

    }
}
