using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using System.Xml.Linq;
using GarriTor.XTensions.WelcomeScreen.ActionItems;
using GarriTor.XTensions.WelcomeScreen.Controllers;
using GarriTor.XTensions.WelcomeScreen.Interface;
using GarriTor.XTensions.WelcomeScreen.Resources;
using GarriTor.XTensions.WelcomeScreen.RSS;
using Xunit;

namespace GarriTor.XTensions.WelcomeScreen.Tests
{
    /// <summary>
    /// One test for each job of the library, through the parts that run without WPF.
    /// </summary>
    public class JobTests
    {

        #region Helpers

        /// <summary>
        /// Records every host call as one string, in call order. Subscribing to its events does
        /// nothing, so no handler is ever called.
        /// </summary>
        private class RecordingFacade : QXPFacadeInterface
        {
            public List<string> mCalls = new List<string>();

            public event ShowWindowDelegate OnShowWindow { add { } remove { } }
            public event LangaugeChangeDelegate OnLanguageChange { add { } remove { } }
            public void OpenProject(string path) { mCalls.Add("OpenProject " + path); }
            public void CreateNew(NewDocType type) { mCalls.Add("CreateNew " + type); }
            public void BrowseAndOpen() { mCalls.Add("BrowseAndOpen"); }
            public Project[] GetRecentProjects() { return new Project[0]; }
            public UIPreferences GetUIPreferences() { return new UIPreferences(); }
            public void SetUIPreferences(UIPreferences preferences) { }
            public uint GetXPressVersion() { return 0; }
            public string GetDocumentationURL() { return null; }
        }

        /// <summary>
        /// WPF stores the compiled resources under lower-cased keys, which is why the key is
        /// matched in lower case. Returns null when the entry is absent, so the caller then fails
        /// on a null document.
        /// </summary>
        private static XDocument LoadOfflineContent()
        {
            Assembly assembly = typeof(RSSChannel).Assembly;
            using (ResourceReader reader = new ResourceReader(assembly.GetManifestResourceStream("WelcomeScreenUI.g.resources")))
            {
                foreach (DictionaryEntry entry in reader)
                {
                    if ((string)entry.Key == "resources/offlinecontent.xml")
                    {
                        // XDocument.Load reads the whole stream here, before the reader is
                        // disposed, so the returned document no longer needs the stream.
                        return XDocument.Load((Stream)entry.Value);
                    }
                }
            }
            return null;
        }

        #endregion //Helpers

        #region Tests

        [Fact]
        public void ProjectAndCreateNewItemsCallTheHost()
        {
            RecordingFacade facade = new RecordingFacade();
            // The file names differ from the paths, so the assertion below shows that OpenProject
            // gets the path and not the name.
            Project[] projects = { new Project { mName = "a.prj", mPath = "/p/a.prj" }, new Project { mName = "b.prj", mPath = "/q/b.prj" } };

            ActionItem[] items = Utils.ConvertToActionItem(projects, facade);
            Assert.Equal(new[] { "a.prj", "b.prj" }, items.Select(item => item.Title));
            foreach (ActionItem item in items)
            {
                item.Execute();
            }
            new CreateNewActionItem("Project", facade, NewDocType.kProject, Icon.kProject).Execute();
            new CreateNewActionItem("Library", facade, NewDocType.kLibrary, Icon.kLibrary).Execute();
            new BrowseProjectActionItem(facade, "Other Projects...").Execute();

            // Items run in array order, so the recorded calls must match the project order first,
            // then the creation order.
            Assert.Equal(new[] { "OpenProject /p/a.prj", "OpenProject /q/b.prj", "CreateNew kProject", "CreateNew kLibrary", "BrowseAndOpen" }, facade.mCalls);
        }

        [Fact]
        public void FeedChannelKeepsOnlyWebLinks()
        {
            // Of these items only "web" and "media" may survive. The others have no link, a
            // relative link, a file link or a script link.
            RSSChannel channel = new RSSChannel(XElement.Parse(
                "<channel><title>News</title><category>AppFeed</category><locale>3</locale><index>SectionB</index>" +
                "<item><title>web</title><link> HTTP://Downloads.Example/a b </link></item>" +
                "<item><title>media</title><link>https://downloads.example/v</link><isMedia>1</isMedia></item>" +
                "<item><title>none</title></item>" +
                "<item><title>relative</title><link>news/today.html</link></item>" +
                "<item><title>file</title><link>file:///etc/hosts</link></item>" +
                "<item><title>script</title><link>javascript:alert(1)</link></item>" +
                "</channel>"));

            Assert.Equal(Category.AppFeed, channel.Category);
            Assert.Equal(Section.SectionB, channel.Section);
            Assert.Equal(3, channel.Language);
            Assert.Equal("News", channel.Title);

            ActionItem[] items = Utils.ConvertToActionItem(channel);
            Assert.Equal(new[] { "web", "media" }, items.Select(item => item.Title));
            FieldInfo link = typeof(OpenURLActionItem).GetField("mLink", BindingFlags.NonPublic | BindingFlags.Instance);
            // The stored link has the whitespace trimmed, the scheme and host lower-cased and the
            // space escaped as %20.
            Assert.Equal("http://downloads.example/a%20b", link.GetValue(items[0]));
        }

        [Fact]
        public void FeedSourcesLoad()
        {
            // This value comes from the test project's configuration, not from code.
            Assert.Equal("http://localhost/WelcomeScreenFeeds.xml", AppConfigManager.Instance.RSSFeed);

            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<rss><channel><title>Local</title></channel></rss>");
            XDocument document = new FeedLoader(path).GetDocument();
            File.Delete(path);
            // The document is already in memory, so deleting the file first does not affect this
            // check.
            Assert.Equal("Local", document.Root.Element("channel").Element("title").Value);

            RSSChannel[] channels = LoadOfflineContent().Root.Elements("channel").Select(node => new RSSChannel(node)).ToArray();
            Category[] categories = { Category.RSSFeed, Category.AppFeed, Category.AppFeed };
            Section[] sections = { Section.SectionA, Section.SectionA, Section.SectionB };
            for (int i = 0; i < categories.Length; i++)
            {
                // Single throws when the offline content holds no channel for a combination, or
                // more than one.
                RSSChannel channel = channels.Single(c => c.Category == categories[i] && c.Section == sections[i] && c.Language == 0);
                Assert.NotEmpty(Utils.ConvertToActionItem(channel));
            }

            // A feed whose channel doesn't parse falls through to the next source.
            string[] feeds = { "<category>NewFeed</category>", "<category>AppFeed</category><item><isMedia>yes</isMedia></item>", "<category>AppFeed</category><title>Good</title>" };
            List<FeedLoader> queue = new List<FeedLoader>();
            List<string> files = new List<string>();
            foreach (string feed in feeds)
            {
                string file = Path.GetTempFileName();
                File.WriteAllText(file, "<rss><channel><index>SectionA</index>" + feed + "</channel></rss>");
                queue.Add(new FeedLoader(file));
                files.Add(file);
            }
            // This skips RSSManager's constructor, so only the queue set below is filled and every
            // other field keeps its default.
            RSSManager manager = (RSSManager)FormatterServices.GetUninitializedObject(typeof(RSSManager));
            typeof(RSSManager).GetField("mQueue", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, queue);
            RSSChannel[] loaded = manager.GetRSSChannel(Category.AppFeed, Section.SectionA, 5);
            files.ForEach(File.Delete);
            // Only the third source may yield a channel.
            Assert.Equal("Good", loaded.Single().Title);
        }

        [Fact]
        public void LanguageChangeMapsFeedAndCulture()
        {
            Assert.Equal((int)LANGUAGE.FRENCH, Utils.ConvertXPressLangToRSSLang((int)XPressLang.kLangFrench));
            // Swiss German reads the German feed, and a language without its own feed, such as
            // Korean, gets US English.
            Assert.Equal((int)LANGUAGE.GERMAN, Utils.ConvertXPressLangToRSSLang((int)XPressLang.kLangSwissGerman));
            Assert.Equal((int)LANGUAGE.US_ENGLISH, Utils.ConvertXPressLangToRSSLang((int)XPressLang.kLangKorean));

            Assert.Equal("fr", Utils.ConvertXpressLangToUILang((int)XPressLang.kLangFrench).Name);
            Assert.Equal("de-CH", Utils.ConvertXpressLangToUILang((int)XPressLang.kLangSwissGerman).Name);
            // Canadian French gets the en-US interface, not French.
            Assert.Equal("en-US", Utils.ConvertXpressLangToUILang((int)XPressLang.kLangCanFrench).Name);

            // The assertion expects the English text even under the German culture.
            StringResources.Culture = Utils.ConvertXpressLangToUILang((int)XPressLang.kLangGerman);
            try
            {
                Assert.Equal("Recent Projects", StringResources.LabelRecentProjects);
            }
            finally
            {
                // The culture is static and shared by every test, so it is reset even when the
                // assertion fails.
                StringResources.Culture = null;
            }
        }

        [Fact]
        public void LogIndentsInnerExceptions()
        {
            // At depth 0 the outer message has no tab, and each inner exception adds one more.
            string log = Utils.LogFormattedError(new Exception("outer", new Exception("middle", new Exception("inner"))), 0);
            string[] lines = log.Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            Assert.Equal("outer", lines[0]);
            Assert.Contains("\tmiddle", lines);
            Assert.Contains("\t\tinner", lines);
        }

        #endregion //Tests

    }
}
