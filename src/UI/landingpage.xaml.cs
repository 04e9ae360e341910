/*
 * Welcome window whose close button hides it rather than closing it, unless the don't-show box is
 * checked; showing and hiding go through FadeIn and FadeOut. Localized labels are applied when the
 * window is built and again whenever UpdateLocalizedContent is called after a culture change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GarriTor.XTensions.WelcomeScreen.Resources;
using System.ComponentModel;

namespace GarriTor.XTensions.WelcomeScreen.UI
{
    public partial class LandingPage : Window
    {

        #region Constructor

        public LandingPage()
        {
            InitializeComponent ();
            UpdateLocalizedContent ();
        }

        #endregion Constructor

        #region Public Interface


        public void UpdateLocalizedContent ()
        {

            mLabelCreateNew.Content = StringResources.LabelCreateNew;
            mLabelRecentProjects.Content = StringResources.LabelRecentProjects;
            Title = StringResources.LandingPageTitle;
            mCheckBoxDontShow.Content = StringResources.CheckBoxDontShowLabel;

        }

        public void FadeIn ()
        {
            Show ();
        }

        public void FadeOut ()
        {
            Hide ();
        }

        #endregion //Public Interface

        #region Handlers

        private void LandingPageClosingHandler (Object sender, CancelEventArgs e)
        {

            // A null, indeterminate state counts like checked, so the close goes ahead.
            if ( mCheckBoxDontShow.IsChecked == false )
            {
                e.Cancel = true;
                // Hide is queued to the dispatcher instead of being called inside the Closing
                // handler, where WPF does not allow changing visibility.
                Dispatcher.BeginInvoke (System.Windows.Threading.DispatcherPriority.Normal, new Action (FadeOut));
            }

        }

        #endregion //Handlers

    }
}
