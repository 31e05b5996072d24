/*
 * Opens the slide-in menu from home or from other screens and feeds its links to the menu's
 * router. It then checks, from the phone's log and screen, which activity starts, which intent
 * goes out and what the screen shows. Every menu link is Menu with a marker appended after '?'.
 * Markers that start a screen also finish MainTitleActivity, so a test that continues starts home
 * again and re-opens the menu.
 */
using Lanraria.Activitys;
using Xunit;

namespace Lanraria.Tests
{
    // The slide-in menu's router (MenuWebViewClient) and the pages it opens.
    public class MenuTests
    {
        const string Site = "http://m.church.example";
        const string Menu = Site + "/MainMenu.aspx?";

        /// <summary>
        /// Returns a phone showing home with the menu open. The caller owns the phone and disposes
        /// it through using.
        /// </summary>
        static TestPhone MenuOpen()
        {
            TestPhone phone = new TestPhone().Home();
            phone.Run("tap menuOpen");
            return phone;
        }

        /// <summary>
        /// Each row pairs a marker with the activity and extras it starts, its first page and its
        /// action-bar layout. The layout is matched up to its newline, so a longer name sharing
        /// that prefix cannot pass.
        /// </summary>
        [Theory]
        [InlineData("^INTRO", "IntroActivity TYPE=1", "/Intro/Intro.aspx", "actionbar_11")]
        [InlineData("^LIVESCHEDULE", "IntroActivity TYPE=5", "/Intro/LiveSchedule.aspx", "actionbar_12")]
        [InlineData("^JONATHAN", "IntroActivity TYPE=6", "/Meditation/ToDayQT.aspx?Type=4", "actionbar_10")]
        [InlineData("^MACCHAIN", "IntroActivity TYPE=8", "/Meditation/ToDayMacChain.aspx", "actionbar_2")]
        [InlineData("^COMMENT", "IntroActivity TYPE=11", "/Community/Comment.aspx", "actionbar_comment")]
        [InlineData("^APPROOM", "IntroActivity TYPE=15", "/Office/ApplyRoom.aspx", "actionbar_applyroom")]
        [InlineData("^OUTSIDE", "TotalSermonListActivity type=8", "/Sermon/SeriesList.aspx?Category=4", "ActionbarNone")]
        [InlineData("^PAPER", "NewsActivity TYPE=3", "/News/PaperList.aspx", "HeaderViewPaper")]
        [InlineData("^ONLINECONTRIBUTION", "OnlineContributionActivity", "/Office/OnlineContribution.aspx", "HeaderViewBack")]
        [InlineData("^REQUIRED", "SermonPilcheongActivity", "/Sermon/PasterSermonRequired.aspx", "SeriesSermon_Action")]
        [InlineData("^GOMGOM2", "GomGom2Activity", "/Meditation/GomgomIndex.aspx", "actionbar_1")]
        public void MarkerStartsItsScreenOnItsPage(string marker, string started, string page, string bar)
        {
            using TestPhone phone = MenuOpen();
            phone.Run("link " + Menu + marker);
            Assert.True(phone.Logged("[activity] start " + started));
            Assert.True(phone.Logged("[activity] finish MainTitleActivity"));
            string screen = phone.Screen();
            Assert.Contains("url=" + Site + page, screen);
            Assert.Contains("layout " + bar + "\n", screen);
            // Once the screen has started, no menu fragments are left on it.
            Assert.DoesNotContain("fragments", screen);
        }

        /// <summary>
        /// Without the app, the site URL opens through a VIEW intent. After the package is
        /// installed, the same marker opens the app's own URI instead. ^LOST shares its package
        /// with ^TWITTER but names its own account.
        /// </summary>
        [Theory]
        [InlineData("^FACEBOOK", "com.facebook.katana", "fb://facewebmodal/f?href=https://www.facebook.com/100000000000000", "https://www.facebook.com/examplechurch")]
        [InlineData("^KAKAO", "com.kakao.talk", "kakaoplus://plusfriend/home/@examplechurch", "http://plus.kakao.com/home/@examplechurch")]
        [InlineData("^TWITTER", "com.twitter.android", "twitter://user?screen_name=examplechurch", "https://mobile.twitter.com/examplechurch")]
        [InlineData("^LOST", "com.twitter.android", "twitter://user?screen_name=examplechurch_lost", "https://twitter.com/examplechurch_lost")]
        public void SocialMarkersOpenTheAppWhenInstalledElseTheSite(string marker, string app, string inApp, string onSite)
        {
            using TestPhone phone = MenuOpen();
            phone.Run("link " + Menu + marker);
            Assert.True(phone.Logged("[intent] action=android.intent.action.VIEW data=" + onSite));
            phone.Run("install " + app, "link " + Menu + marker);
            Assert.True(phone.Logged("[intent] action=android.intent.action.VIEW data=" + inApp));
        }

        [Fact]
        public void MarkersThatHoldAnotherGoToTheFirstTested()
        {
            using TestPhone phone = MenuOpen();
            // Each compound marker reaches the screen the test expects rather than the screen of
            // the shorter marker inside it. For example, ^NEWSPAPER starts NewsActivity TYPE=2
            // where ^PAPER gives TYPE=3, and ^KAKAOPLUS opens the same page as ^KAKAO.
            phone.Run("link " + Menu + "^SERMONLIST^3");
            Assert.True(phone.Logged("[activity] start TotalSermonListActivity type=0"));
            // The screen just started has finished home, so home is started again and the menu
            // re-opened before each next link.
            phone.Run("start MainTitleActivity", "tap menuOpen", "link " + Menu + "^QT3");
            Assert.True(phone.Logged("[activity] start TotalQTActivity"));
            phone.Run("start MainTitleActivity", "tap menuOpen", "link " + Menu + "^NEWSPAPER");
            Assert.True(phone.Logged("[activity] start NewsActivity TYPE=2"));
            phone.Run("start MainTitleActivity", "tap menuOpen", "link " + Menu + "^KAKAOPLUS");
            Assert.True(phone.Logged("[intent] action=android.intent.action.VIEW data=http://plus.kakao.com/home/@examplechurch"));
            // These links send intents instead of finishing home, so they can follow one another.
            // ^BROWSER opens its next segment as a browsable VIEW, and ^HOME with the network off
            // only shows the toast.
            phone.Run("link " + Menu + "^BROWSER^http://www.example.org/", "link " + Menu + "^YOUTUBE", "network off", "link " + Menu + "^HOME");
            Assert.True(phone.Logged("[intent] action=android.intent.action.VIEW data=http://www.example.org/ category=android.intent.category.BROWSABLE"));
            Assert.True(phone.Logged("[intent] action=android.intent.action.VIEW data=https://www.youtube.com/channel/UC0000000000000000000000"));
            Assert.True(phone.Logged("[toast] LTE / Wi-fi 연결이 필요합니다."));
        }

        [Theory]
        [InlineData("IntroActivity", "actionbar_back")]
        [InlineData("NewsActivity", "menubtnnew")]
        [InlineData("TotalQTActivity", "SearchTitleBackButton")]
        public void MenuOpensAndClosesOnOtherScreens(string activity, string menuButton)
        {
            using TestPhone phone = new TestPhone();
            // Each screen opens the menu with its own button, which adds OPACITY and MENUFRAG
            // fragments. ^CLOSE removes both, and that screen stays on top.
            phone.Run("start " + activity, "tap " + menuButton);
            Assert.Contains("fragments OPACITY MENUFRAG", phone.Screen());
            phone.Run("link " + Menu + "^CLOSE");
            Assert.DoesNotContain("fragments", phone.Screen());
            Assert.Equal(activity, phone.Device.Top.GetType().Name);
        }
    }
}
