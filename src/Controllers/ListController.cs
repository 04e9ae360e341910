/*
 * Base for a controller that binds a WPF list box to the action items a subclass supplies. The
 * constructor hooks selection, so picking an entry runs its action and then clears the selection,
 * which lets the same entry be picked again. Update stores a new language and rebuilds the items,
 * and a subclass's GetActionItems reads that language through Language.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarriTor.XTensions.WelcomeScreen.Controllers
{
    public abstract class ListController
    {

        #region Private Variables

        /// <summary>
        /// Stays -1 until the constructor sets it.
        /// </summary>
        private int mLanguage = -1;
        private ListBox mListBox;

        #endregion //Private Variables

        #region Public Interface

        public int Language
        {

            get { return mLanguage; }
            set { mLanguage = value; }

        }

        public ListBox ListBox
        {

            get { return mListBox; }

        }

        public ListController ( ListBox listBox, int language )
        {

            mListBox = listBox;
            Language = language;

            listBox.SelectionChanged += new SelectionChangedEventHandler ( SelectionChanged );
            KeyboardNavigation.SetTabNavigation ( listBox, KeyboardNavigationMode.None );

        }

        private void SelectionChanged ( Object sender, SelectionChangedEventArgs e )
        {

            // Only one newly added item triggers an action. Clearing the selection below raises
            // this handler again with no added items, so it does not loop.
            if ( e.AddedItems.Count == 1 )
            {

                ActionItem actionItem = e.AddedItems [0] as ActionItem;
                actionItem.Execute ();
                ( sender as ListBox ).SelectedItem = null;
            }

        }

        public void Update ( Int32 language )
        {
            Language = language;
            PopulateListBox ();
        }

        #endregion //Public Interface

        #region Protected Interface

        protected abstract ActionItem [] GetActionItems ();

        protected void PopulateListBox ()
        {

            // Items go through DataContext rather than ItemsSource, so the list shows them only
            // through a binding such as AnimatedListControl's empty ItemsSource binding. A null
            // array leaves a null DataContext.
            ListBox.DataContext = GetActionItems ();

        }

        #endregion //Protected Interface

    }

}
