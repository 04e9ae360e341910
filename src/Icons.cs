/*
 * Shared enums for feed category, screen section and the icon an action item shows.
 */
namespace GarriTor.XTensions.WelcomeScreen
{
    public enum Category
    {
        RSSFeed = 0,
        AppFeed = 1
    };

    public enum Section
    {
        SectionA = 0,
        SectionB = 1
    };

    public enum Icon
    {
        kNone,
        kFolder,
        kCircleArrow,
        kProject,
        kLibrary
    }
}
