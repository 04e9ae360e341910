/*
 * Shows the titles from a hidden list of action items one at a time in a text block. It fades the
 * old title out, swaps in the next one, fades it in and holds it for five seconds. The control
 * converts implicitly to its internal ListBox, so a ListController can drive it: items arrive
 * through the DataContext binding, and a mouse release selects the title on show, which runs its
 * action. Each cycle goes timer tick, fade out, text swap, fade in, timer restart. The cycle
 * restarts when the control loads, when its content changes after loading, and from the first item
 * when it becomes visible.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using GarriTor.XTensions.WelcomeScreen.RSS;
using System.Linq;

namespace GarriTor.XTensions.WelcomeScreen.UI
{
    public partial class AnimatedListControl : UserControl
    {

        #region Private Constants

        private const Int32 kInvalidIndex = -1;
        /// <summary>
        /// Seconds per fade, used for both fading in and fading out.
        /// </summary>
        private const Double kFadeTime = 2.0f;
        /// <summary>
        /// Seconds a title stays fully shown before the next change.
        /// </summary>
        private const Double kTextHoldTime = 5.0f;

        #endregion Private Constants

        #region Private Variables

        private ListBox mInternalListBox;
        private DispatcherTimer mTimer = new DispatcherTimer();
        /// <summary>
        /// -1 means no item is shown. ChangeRSSText increments first, so the next item shown is
        /// index 0.
        /// </summary>
        private Int32 mCurrentIndex = kInvalidIndex;
        private Random mIndexGenerator;
        private Storyboard mFadeInStoryBoard = new Storyboard();
        private Storyboard mFadeOutStoryBoard = new Storyboard();

        #endregion Private Variables

        #region Constructors

        public AnimatedListControl()
        {
            
            InitializeComponent ();
            mIndexGenerator = new Random();
            mInternalListBox = new ListBox();
            mInternalListBox.SelectionMode = SelectionMode.Single;

            // An empty binding takes the list's own DataContext, which is where
            // ListController.PopulateListBox puts its items. NotifyOnTargetUpdated raises
            // TargetUpdated each time that value is transferred.
            Binding bind = new Binding ();
            bind.NotifyOnTargetUpdated = true;

            mInternalListBox.SetBinding (ItemsControl.ItemsSourceProperty, bind);
            mInternalListBox.TargetUpdated += new EventHandler<DataTransferEventArgs>(ListBoxContentUpdatedHandler);

            DoubleAnimation fadeInAnimation = new DoubleAnimation (0.0f, 1.0f, new Duration (TimeSpan.FromSeconds (kFadeTime)), FillBehavior.HoldEnd);
            DoubleAnimation fadeOutAnimation = new DoubleAnimation (1.0f, 0.0f, new Duration (TimeSpan.FromSeconds (kFadeTime)), FillBehavior.HoldEnd);
            // The target name is resolved against this control, which is passed as the containing
            // object when the storyboards begin.
            Storyboard.SetTargetName (fadeInAnimation, "mMasterText");
            Storyboard.SetTargetProperty (fadeInAnimation, new PropertyPath ("Opacity"));
            Storyboard.SetTargetName (fadeOutAnimation, "mMasterText");
            Storyboard.SetTargetProperty (fadeOutAnimation, new PropertyPath ("Opacity"));

            mFadeInStoryBoard.Children.Add (fadeInAnimation);
            mFadeOutStoryBoard.Children.Add (fadeOutAnimation);
            mFadeOutStoryBoard.Completed += new EventHandler (FadeOutCompleted);
            mFadeInStoryBoard.Completed += new EventHandler (FadeInCompleted);


            mTimer.Interval = TimeSpan.FromSeconds (kTextHoldTime);
            mTimer.Tick += new EventHandler (TimerElapsedHandler);
        }

        #endregion Constructors

        #region Handlers

        private void TimerElapsedHandler (Object sender, EventArgs eventArgs)
        {
            // Stopped so it fires once per shown title; FadeInCompleted starts it again.
            mTimer.Stop ();
            ChangeRSSText ();
            
        }

        private void FadeInCompleted (Object sender, EventArgs eventArgs)
        {
            mTimer.Start ();
        }

        private void FadeOutCompleted (Object sender, EventArgs eventArgs)
        {
            // Runs after the fade-out to swap in the title at mCurrentIndex, which ChangeRSSText
            // has already advanced.
            ActionItem item = mInternalListBox.Items.GetItemAt (mCurrentIndex) as ActionItem;
            mMasterText.Text = item.Title;
            mFadeInStoryBoard.Begin (this, true);
        }

        private void ListBoxContentUpdatedHandler (Object sender, DataTransferEventArgs eventArgs)
        {
            // Before the control is loaded, ControlLoadedHandler starts the cycle instead.
            if (IsLoaded)
            {
                ChangeRSSText ();
            }
        }

        private void MouseUpHandler (Object sender, MouseButtonEventArgs eventArg)
        {

            if (mCurrentIndex != kInvalidIndex)
            {
                // Cleared first, so selecting the same index again still raises SelectionChanged,
                // which runs the item's action.
                mInternalListBox.SelectedItem = null;
                mInternalListBox.SelectedIndex = mCurrentIndex;
            }

        }

        private void ControlLoadedHandler (Object sender, RoutedEventArgs eventArg)
        {
            ChangeRSSText ();
        }

        #endregion //Handlers

        #region Public Interface

        /// <summary>
        /// Lets a ListController take this control wherever a ListBox is expected.
        /// </summary>
        public static implicit operator ListBox (AnimatedListControl control)
        {
            return control.mInternalListBox;
        }

        #endregion Public Interface

        #region Private Helpers

        private void ChangeRSSText ()
        {

            if (mInternalListBox.HasItems)
            {

                mCurrentIndex++;

                // Wraps round; for example, with three items index 2 goes back to 0. This also
                // resets an index left past the end after the list shrinks.
                if (mCurrentIndex >= mInternalListBox.Items.Count)
                {
                    mCurrentIndex = 0;
                }

                BeginTransition ();
            }

        }

        private void BeginTransition()
        {

            // Empty text, as right after the control becomes visible, skips the fade-out and goes
            // straight to setting the title and fading in.
            if (mMasterText.Text != "")
            {
                mFadeOutStoryBoard.Begin (this, true);
            }
            else
            {
                FadeOutCompleted (null, null);
            }

        }

        private void ControlVisibilityChanged (Object sender, DependencyPropertyChangedEventArgs eventArgs)
        {

            Boolean visible = (Boolean)eventArgs.NewValue;

            if (visible)
            {
                // Reset so the control starts from the first item with no fade-out.
                mCurrentIndex = kInvalidIndex;
                mMasterText.Text = "";
                ChangeRSSText ();
            }
            else
            {
                // Halts the whole cycle while the control is hidden.
                mFadeInStoryBoard.Stop(this);
                mFadeOutStoryBoard.Stop(this);
                mTimer.Stop();
            }

        }

        #endregion //Private Helpers

    }

}
