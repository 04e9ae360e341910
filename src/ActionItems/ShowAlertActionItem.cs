/*
 * Conditional menu entry: running it tests a predicate and then either runs a wrapped child action
 * or shows a WPF message box with the stored text, caption, buttons and image. Predicate is the
 * abstract test. FilePredicate checks whether a file exists at the moment it is asked, so the
 * outcome can change between clicks.
 */
using System;
using System.Windows;
using System.IO;

namespace GarriTor.XTensions.WelcomeScreen.ActionItems
{
    public abstract class Predicate
    {
        abstract public bool Result
        {
            get;
        }
    }

    public class FilePredicate : Predicate
    {
        public string mFilePath;

        public FilePredicate(string filePath)
        {
            mFilePath = filePath;
        }

        override public bool Result
        {
            get { return File.Exists(mFilePath); }
        }
    }

    public class ShowAlertActionItem : ActionItem
    {
        private string mCaption;
        private string mText;
        private MessageBoxImage mImage;
        private MessageBoxButton mButton;
        private Predicate mPredicate;
        private ActionItem mChildActionItem;

        public ShowAlertActionItem(string title, string caption, string text, MessageBoxImage image, MessageBoxButton button, Predicate predicate, ActionItem childItem)
            : base(title)
        {
            mCaption = caption;
            mText = text;
            mImage = image;
            mButton = button;
            mPredicate = predicate;
            mChildActionItem = childItem;
        }

        public override void Execute()
        {
            // The predicate is evaluated on every Execute, not at construction, and a null
            // predicate throws here.
            if (mPredicate.Result)
            {
                mChildActionItem.Execute();
            }
            else
            {
                MessageBox.Show(mText, mCaption, mButton, mImage);   
            }
        }
    }
}
