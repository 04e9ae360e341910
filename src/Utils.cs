/*
 * Language code tables and shared helpers for the controllers. A host language number (XPressLang)
 * is mapped either to a LANGUAGE ordinal used when requesting RSS channels, or to a UILang
 * identifier that becomes a CultureInfo. The two ConvertToActionItem overloads turn recent
 * projects and RSS items into clickable list entries. LogException appends a formatted report of
 * an exception and its inner exceptions to a log file under the user's application data folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GarriTor.XTensions.WelcomeScreen.RSS;
using GarriTor.XTensions.WelcomeScreen.ActionItems;
using GarriTor.XTensions.WelcomeScreen.Interface;
using System.Windows;
using System.Diagnostics;
using System.Globalization;
using System.IO;

/// <summary>
/// RSS language codes, counted up from 0 in declaration order, so INTERNATIONAL_ENGLISH is 1 and
/// GERMAN is 4. ConvertXPressLangToRSSLang returns these as int, and the enum sits outside any
/// namespace.
/// </summary>
enum LANGUAGE
{
    US_ENGLISH = 0,
    INTERNATIONAL_ENGLISH,
    FRENCH,
    SPANISH,
    GERMAN,
    JAPANESE,
    ITALIAN,
    DUTCH,
    SWEDISH,
    SWISS_GERMAN,
    POLISH,
    RUSSIAN,
    KOREAN,
    SIMPLIFIED_CHINESE,
    TRADITIONAL_CHINESE,
    BRAZILIAN_PORTUGUESE,
    NORWEGIAN,
    PORTUGUESE,
    FINNISH,
    HUNGARIAN,
    CZECH,
    DANISH,
    DUTCHBELGIUM
};

namespace GarriTor.XTensions.WelcomeScreen
{
    // Values for languages supported by GarriTor
    enum XPressLang : int
    {
        /// <summary>
        /// Implicit numbering from 0 gives kLangFrench 1, kLangBritishEnglish 2, kLangGerman 3 and
        /// kLangSwissGerman 19. The switches in Utils compare incoming int language values against
        /// these numbers.
        /// </summary>
        kLangUSEnglish = 0,
        kLangFrench,
        kLangBritishEnglish,
        kLangGerman,
        kLangItalian,
        kLangDutch,
        kLangDutchBelgium,
        kLangSwedish,
        kLangSpanish,
        kLangDanish,
        kLangPortuguese,
        kLangCanFrench,
        kLangNorwegain,
        kLangISRAEL,
        kLangJapanese,
        kLangAUSEnglish, // Locale ID unavailble
        kLangArabic,
        kLangFinnish,
        kLangSwissFrench, // Loacle ID unavailable
        kLangSwissGerman,
        kLangGREECE,	// Locale ID unavailable
        kLangICELAND,	// Locale ID unavailable
        kLangMALTA,		// Locale ID unavailable
        kLangCYPRUS,	// Locale ID unavailable
        kLangTURKEY,	// Locale ID unavailable
        kLangYUGOCROATIAN, // Locale ID unavailable
        /// <summary>
        /// An explicit value restarts the count, so kLangPAKISTAN is 34 and codes 26 to 32 have no
        /// member.
        /// </summary>
        kLangINDIAHINDI = 33,   // Locale ID unavailable
        kLangPAKISTAN,	// Locale ID unavailable
        /// <summary>
        /// Counting on from 41 gives kLangPOLAND 42, kLangRUSSIA 49, kLangKorean 51, kLangChinese
        /// 52 and kLangTAIWAN 53.
        /// </summary>
        kLangLITHUANIA = 41,	// Locale ID unavailable
        kLangPOLAND,
        kLangHUNGARY,	// Locale ID unavailable
        kLangESTONIA,	// Locale ID unavailable
        kLangLATVIA,	// Locale ID unavailable
        kLangLAPLAND,	// Locale ID unavailable
        kLangFAEROEISL,	// Locale ID unavailable
        kLangIRAN,		// Locale ID unavailable
        kLangRUSSIA,
        kLangIRELAND,
        kLangKorean,
        kLangChinese,
        kLangTAIWAN,
        kLangTHAILAND,
        kLangCzech = 56,
        kLangCroatian = 68,
        kLangBrazilianPortuguese = 71,
        kLangBelLuxFrench = 98
    }

    // Values that would be used to create CultureInfo
    enum UILang
    {
        kLangSimplChinese = 4,
        kLangCzech = 5,
        kLangDanish = 6,
        kLangGerman = 7,
        kLangSpanish = 10,
        kLangFinnish = 11,
        kLangFrench = 12,
        kLangItalian = 16,
        kLangJapanese = 17,
        kLangKorean = 18,
        kLangDutch = 19,
        kLangNorwegian = 20,
        kLangPolish = 21,
        kLangRussian = 25,
        kLangSwedish = 29,
        /// <summary>
        /// kLangUSEnglish (1033) is also the value ConvertXpressLangToUILang falls back to for any
        /// host code it does not list.
        /// </summary>
        kLangUSEnglish = 1033,
        kLangBrazilianPortuguese = 1046,
        kLangSwissGerman = 2055,
        kLangBritishEnglish = 2057,
        kLangPortuguese = 2070,
        kLangTraditionalChinese = 31748,
        kLangDutchBelgium = 2067,
    }
}

namespace GarriTor.XTensions.WelcomeScreen.Controllers
{
    internal class Utils
    {
        /// <summary>
        /// Builds one RecentProjectsActionItem per project in input order, with the project's name
        /// as title and its path as the target. An empty array gives an empty result, while a null
        /// array throws in the foreach.
        /// </summary>
        internal static ActionItem[] ConvertToActionItem(Project[] projList, QXPFacadeInterface facade)
        {
            List<ActionItem> projItemList = new List<ActionItem>();
            foreach (Project proj in projList)
            {
                RecentProjectsActionItem projItem = new RecentProjectsActionItem(proj.mName, proj.mPath, facade);
                projItemList.Add(projItem);
            }
            return projItemList.ToArray();
        }

        /// <summary>
        /// Builds one OpenURLActionItem, in feed order, for each RSS item whose link is an absolute
        /// http or https address. Items that fail this test are left out, so the result can be
        /// shorter than channel.Items or empty.
        /// </summary>
        internal static ActionItem[] ConvertToActionItem(RSSChannel channel)
        {
            List<ActionItem> actionItems = new List<ActionItem>();

            foreach (RSSItem item in channel.Items)
            {
                Uri linkUri;
                if (!TryGetWebLink(item.Link, out linkUri))
                {
                    continue;
                }

                // The trimmed link is stored in the canonical absolute form Uri produces, so
                // surrounding spaces are gone.
                OpenURLActionItem actionItem = new OpenURLActionItem(item.Title, linkUri.AbsoluteUri);

                if (item.IsMedia)
                {
                    actionItem.Icon = Icon.kCircleArrow;
                }

                actionItems.Add(actionItem);
            }
            return actionItems.ToArray();
        }

        /// <summary>
        /// Succeeds only when link is non-empty, parses after trimming as an absolute URI and uses
        /// the http or https scheme. A mailto link or a relative path such as news/today fails.
        /// </summary>
        private static bool TryGetWebLink(string link, out Uri uri)
        {
            if (!string.IsNullOrEmpty(link) && Uri.TryCreate(link.Trim(), UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                return true;
            }
            // This line is also reached when the null-or-empty check short-circuits before
            // TryCreate runs, so uri must be assigned here to satisfy the out parameter.
            uri = null;
            return false;
        }

        /// <summary>
        /// Maps a host language number to a LANGUAGE ordinal for RSS requests. Any code not listed,
        /// such as kLangChinese (52) or an unknown number, stays US_ENGLISH (0). Example:
        /// kLangSwissGerman, 19, returns GERMAN, 4.
        /// </summary>
        internal static int ConvertXPressLangToRSSLang(int language)
        {
            LANGUAGE RSSLanguage = LANGUAGE.US_ENGLISH;
            switch (language)
            {
                case (int)XPressLang.kLangUSEnglish:
                    RSSLanguage = LANGUAGE.US_ENGLISH;
                    break;

                case (int)XPressLang.kLangBritishEnglish:
                    RSSLanguage = LANGUAGE.INTERNATIONAL_ENGLISH;
                    break;

                case (int)XPressLang.kLangFrench:
                    RSSLanguage = LANGUAGE.FRENCH;
                    break;

                case (int)XPressLang.kLangSpanish:
                    RSSLanguage = LANGUAGE.SPANISH;
                    break;

                case (int)XPressLang.kLangGerman:
                    RSSLanguage = LANGUAGE.GERMAN;
                    break;

                case (int)XPressLang.kLangJapanese:
                    RSSLanguage = LANGUAGE.JAPANESE;
                    break;

                case (int)XPressLang.kLangSwissGerman:
                    RSSLanguage = LANGUAGE.GERMAN;
                    break;

                // These host languages all receive the INTERNATIONAL_ENGLISH feed, value 1; for
                // example kLangItalian (4) returns 1.
                case (int)XPressLang.kLangItalian:
                case (int)XPressLang.kLangDutch:
                case (int)XPressLang.kLangDutchBelgium:
                case (int)XPressLang.kLangSwedish:
                case (int)XPressLang.kLangDanish:
                case (int)XPressLang.kLangPortuguese:
                case (int)XPressLang.kLangNorwegain:
                case (int)XPressLang.kLangPOLAND:
                case (int)XPressLang.kLangRUSSIA:
                case (int)XPressLang.kLangCzech:
                    RSSLanguage = LANGUAGE.INTERNATIONAL_ENGLISH;
                    break;

                default:
                    break;
            }

            return (int)RSSLanguage;
        }

        /// <summary>
        /// Maps a host language number to a UILang identifier and builds a CultureInfo from it. The
        /// int is cast to XPressLang without a range check, and any value not matched below,
        /// including numbers with no member, keeps kLangUSEnglish. Example: 71 matches
        /// kLangBrazilianPortuguese and gives new CultureInfo(1046).
        /// </summary>
        internal static CultureInfo ConvertXpressLangToUILang(int language)
        {

            UILang UILanguage = UILang.kLangUSEnglish;

            switch ((XPressLang)language)
            {
                // kLangChinese maps to simplified Chinese, and kLangTAIWAN further down maps to
                // traditional Chinese.
                case XPressLang.kLangChinese:
                    UILanguage = UILang.kLangSimplChinese;
                    break;
                case XPressLang.kLangCzech:
                    UILanguage = UILang.kLangCzech;
                    break;
                case XPressLang.kLangDanish:
                    UILanguage = UILang.kLangDanish;
                    break;
                case XPressLang.kLangGerman:
                    UILanguage = UILang.kLangGerman;
                    break;
                case XPressLang.kLangSpanish:
                    UILanguage = UILang.kLangSpanish;
                    break;
                case XPressLang.kLangFinnish:
                    UILanguage = UILang.kLangFinnish;
                    break;
                case XPressLang.kLangFrench:
                    UILanguage = UILang.kLangFrench;
                    break;
                case XPressLang.kLangItalian:
                    UILanguage = UILang.kLangItalian;
                    break;
                case XPressLang.kLangJapanese:
                    UILanguage = UILang.kLangJapanese;
                    break;
                case XPressLang.kLangKorean:
                    UILanguage = UILang.kLangKorean;
                    break;
                case XPressLang.kLangDutch:
                    UILanguage = UILang.kLangDutch;
                    break;
                case XPressLang.kLangNorwegain:
                    UILanguage = UILang.kLangNorwegian;
                    break;
                case XPressLang.kLangPOLAND:
                    UILanguage = UILang.kLangPolish;
                    break;
                case XPressLang.kLangPortuguese:
                    UILanguage = UILang.kLangPortuguese;
                    break;
                case XPressLang.kLangRUSSIA:
                    UILanguage = UILang.kLangRussian;
                    break;
                case XPressLang.kLangSwedish:
                    UILanguage = UILang.kLangSwedish;
                    break;
                case XPressLang.kLangUSEnglish:
                    UILanguage = UILang.kLangUSEnglish;
                    break;
                case XPressLang.kLangBrazilianPortuguese:
                    UILanguage = UILang.kLangBrazilianPortuguese;
                    break;
                case XPressLang.kLangSwissGerman:
                    UILanguage = UILang.kLangSwissGerman;
                    break;
                case XPressLang.kLangBritishEnglish:
                    UILanguage = UILang.kLangBritishEnglish;
                    break;
                case XPressLang.kLangTAIWAN:
                    UILanguage = UILang.kLangTraditionalChinese;
                    break;
                case XPressLang.kLangDutchBelgium:
                    UILanguage = UILang.kLangDutchBelgium;
                    break;
            }
            // The CultureInfo(int) constructor throws for an identifier the system does not
            // support; only UILang values can reach it.
            return new CultureInfo((int)UILanguage);
        }

        /// <summary>
        /// Each call appends one report to WelcomeScreenXT.log in a Log subfolder of the roaming
        /// application data folder: a banner with the local time, the nested exception text from
        /// LogFormattedError, then a closing rule. StreamWriter in append mode creates the file
        /// when it is absent but throws if the folder is missing, and any write error propagates to
        /// the caller.
        /// </summary>
        internal static void LogException(Exception ex)
        {
            const string logFileName = "WelcomeScreenXT.log";
            const string logFolder = "Fabrikam\\Log";
            string filePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +@"\" + logFolder + @"\" + logFileName;
            StringBuilder exceptionInfo = new StringBuilder();

            exceptionInfo.AppendLine("********************************************************************************");
            exceptionInfo.AppendLine("Exception Log: " + DateTime.Now.ToString("yyyy/MM/dd HH:mm::ss"));
            exceptionInfo.AppendLine("********************************************************************************");

            exceptionInfo.Append(LogFormattedError(ex, 0));

            exceptionInfo.AppendLine("********************************************************************************");

            StreamWriter sw = new StreamWriter(filePath, true);
            sw.Write(exceptionInfo);
            sw.Close();
        }

        /// <summary>
        /// Formats the message, target method and stack trace, then recurses into the inner
        /// exception with level + 1. Each call above level 0 tabs every line of its whole text,
        /// including what deeper calls returned, so an exception nested n levels down ends up with
        /// n tabs. For example, level 2 gets one tab from its own call and a second from level 1.
        /// </summary>
        internal static string LogFormattedError(Exception ex, int level)
        {
            StringBuilder exceptionInfo = new StringBuilder();

            exceptionInfo.AppendLine(ex.Message);
            // A null TargetSite concatenates as an empty string, so the line ends right after the
            // word function.
            exceptionInfo.AppendLine("Exception Thrown in function " + ex.TargetSite);
            exceptionInfo.AppendLine(ex.StackTrace);
            if (ex.InnerException != null)
            {
                exceptionInfo.AppendLine(Environment.NewLine + "Inner Exception:");
                exceptionInfo.Append(LogFormattedError(ex.InnerException, level + 1));
            }

            string formattedLog = exceptionInfo.ToString();

            if (level > 0) { 
                // With Multiline, ^ matches at the start of each line, so the first character of
                // every line is replaced by a tab followed by that character.
                formattedLog = System.Text.RegularExpressions.Regex.Replace(formattedLog, "^(.)", "\t$1", System.Text.RegularExpressions.RegexOptions.Multiline);
            }

            return formattedLog;
        }
    }
}
