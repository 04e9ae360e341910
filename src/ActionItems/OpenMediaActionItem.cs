/*
 * Menu entry that holds a display title and a link string given at construction.
 */
namespace GarriTor.XTensions.WelcomeScreen.ActionItems
{
    class OpenMediaActionItem : ActionItem
    {
        private string mLink;
 
        public OpenMediaActionItem(string title, string link) : base(title)
        {
            mLink = link;
        }

        public override void Execute()
        {
        }
    }
}
