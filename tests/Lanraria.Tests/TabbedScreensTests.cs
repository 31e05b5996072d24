/*
 * Checks the sermon archive, meditation and sermon search result screens, each a row of tabs over
 * web pages. The screen dump lists the tab titles with '*' on the selected one, and "tab N" picks
 * one by zero-based index: tab 2 in the archive is 사경회. Audio comes from MediaPlayer links of the
 * form ^action^url^script, and TestPhone.PlaysAudio runs the same audio sequence on two screens.
 */
using Lanraria.Activitys;
using Xunit;

namespace Lanraria.Tests
{
    // The sermon archive, meditation (QT) and sermon search screens, each a pager of web pages.
    public class TabbedScreensTests
    {
        const string Site = "http://m.church.example";

        [Fact]
        public void SermonArchiveOpensOnItsTabAndItsLinksOpenSermonsAndSeries()
        {
            using TestPhone phone = new TestPhone().Home();
            // ^SERIES opens the archive on its second tab (index 1), which loads
            // SeriesList.aspx?Category=1.
            phone.Run("tap menuOpen", "link " + Site + "/MainMenu.aspx?^SERIES");
            string screen = phone.Screen();
            Assert.Contains("tabs 최신설교 | *시리즈 | 사경회 | 단편 | 강의 | 세미나 | 교직원 | 부교역자", screen);
            Assert.Contains("tabpageLayoutWebView WebView url=" + Site + "/Sermon/SeriesList.aspx?Category=1", screen);
            phone.Run("tab 2");
            Assert.Contains("tabpageLayoutWebView WebView url=" + Site + "/Sermon/BibleClassList.aspx", phone.Screen());

            // A list link loads inside the current tab page instead of opening a screen.
            phone.Run("link " + Site + "/Sermon/SermonList.aspx?Category=9");
            Assert.Contains("tabpageLayoutWebView WebView url=" + Site + "/Sermon/SermonList.aspx?Category=9", phone.Screen());
            // A sermon link opens a SERMONVIEW fragment, and back closes it.
            phone.Run("link " + Site + "/Sermon/SermonView.aspx?Seq=45");
            Assert.Contains("fragments SERMONVIEW", phone.Screen());
            phone.Run("back");
            Assert.DoesNotContain("fragments", phone.Screen());
            // A series link opens the overlay web view; closing it and tapping search leaves for
            // the search activity.
            phone.Run("link " + Site + "/Sermon/SermonList.aspx?Seq=44");
            Assert.Contains("webView_arg WebView url=" + Site + "/Sermon/SermonList.aspx?Seq=44", phone.Screen());
            phone.Run("tap backBtn_arg", "tap Searchbutton");
            Assert.IsType<TotalSermonSearchActivity>(phone.Device.Top);
        }

        [Fact]
        public void SermonArchiveAudioPlaysPausesAndSharesFromItsLinks()
        {
            using TestPhone phone = new TestPhone();
            // type=0 with category "2" opens the archive on SermonList.aspx?Category=2.
            phone.Run("start TotalSermonListActivity type=0 category=\"2\"");
            Assert.Contains("tabpageLayoutWebView WebView url=" + Site + "/Sermon/SermonList.aspx?Category=2", phone.Screen());
            // Start prepares the url; the wait covers the buffering before it starts.
            phone.Run("link " + Site + "/MediaPlayer^Start^http://media.church.example/3.mp3^javascript:play();");
            phone.Until(() => phone.Logged("[media] start http://media.church.example/3.mp3"));
            // Pause with an empty url pauses the current stream; SHARE^text^subject opens a share
            // chooser; the last link is run as page script.
            phone.Run("link " + Site + "/MediaPlayer^Pause^^javascript:pause();",
                "link " + Site + "/SHARE^말씀^제목", "link mediajavascript:stopAll();");
            // The filter keeps media lines and the play and pause scripts, leaving out stopAll.
            // The play script is logged before the start because the start waits for buffering,
            // and the list ends with a reset.
            Assert.Equal(new[] { "[media] prepare http://media.church.example/3.mp3", "[js] javascript:play();", "[media] start http://media.church.example/3.mp3",
                "[media] pause http://media.church.example/3.mp3", "[js] javascript:pause();",
                "[media] reset" },
                phone.Device.Log.FindAll(l => l.StartsWith("[media]") || l.StartsWith("[js] javascript:p")));
            Assert.True(phone.Logged("[intent] chooser \"공유\" action=android.intent.action.SEND type=text/plain android.intent.extra.SUBJECT=제목 android.intent.extra.TEXT=말씀"));
            Assert.True(phone.Logged("[js] javascript:stopAll();"));
            // With the network off, a sermon link only shows a toast.
            phone.Run("network off", "link " + Site + "/Sermon/SermonView.aspx?Seq=1");
            Assert.True(phone.Logged("[toast] LTE / Wi-fi 연결이 필요합니다"));
        }

        [Fact]
        public void SermonArchiveAudioReplaysSwitchesAndIsReleasedOnLeaving()
        {
            using TestPhone phone = new TestPhone();
            phone.Run("start TotalSermonListActivity type=0");
            // The archive is left with its prayer button, which must release the player.
            phone.PlaysAudio("tap imgBtnPrayer");
        }

        [Fact]
        public void SearchResultAudioReplaysSwitchesAndIsReleasedOnLeaving()
        {
            using TestPhone phone = new TestPhone();
            // Nine counts after the keyword form the long layout, and the result screen is left
            // with its logo button.
            phone.Run("start TotalSearchResultActivity URL=" + Site + "/Sermon/SermonTotalResult.aspx?Keyword=x^1^2^3^4^5^6^7^8^9");
            phone.PlaysAudio("tap imgBtn_logo");
        }

        [Fact]
        public void MeditationOpensOnItsTabAndWarnsOnAlerts()
        {
            using TestPhone phone = new TestPhone().Home();
            // ^QT5 opens meditation on tab index 4 with Type=5.
            phone.Run("link " + Site + "/Meditation/^QT5");
            string screen = phone.Screen();
            Assert.Contains("tabs 경건컬럼 | 스펄전과 함께 QT | J.I패커와 함께 QT | 은혜와 사명 | *청교도 묵상 | 하나님을 맛보는 묵상", screen);
            Assert.Contains("webView WebView url=" + Site + "/Meditation/ToDayQT.aspx?Type=5", screen);
            // Index 3 is the fourth title, which loads GraceMission.aspx.
            phone.Run("tab 3");
            Assert.Contains("webView WebView url=" + Site + "/Meditation/GraceMission.aspx", phone.Screen());

            // An alert on a meditation page shows the warning dialog with one button.
            phone.Run("alert 묵상을 완료했습니다");
            Assert.Contains("dialog 경고 | 묵상을 완료했습니다 | 확인", phone.Screen());
            // The menu button opens the same menu fragments as home; back closes them and the logo
            // goes home.
            phone.Run("button 확인", "tap imgBtn_menu");
            Assert.Contains("fragments OPACITY MENUFRAG", phone.Screen());
            phone.Run("back", "tap imgBtn_logo");
            Assert.IsType<MainTitleActivity>(phone.Device.Top);
        }

        [Fact]
        public void SearchOpensTheResultsTitledWithTheirCounts()
        {
            using TestPhone phone = new TestPhone().Home();
            phone.Run("tap scsearch_menu_btn");
            Assert.Contains("totalsermonsearchwebview WebView url=" + Site + "/Sermon/SermonTotal.aspx", phone.Screen());
            phone.Run("link " + Site + "/Sermon/SermonTotalResult.aspx?Keyword=%EC%82%AC%EB%9E%91^12^3^4^5^6^7^8^9^10");
            // Opening results finishes the search activity, so it is not left behind the results.
            Assert.True(phone.Logged("[activity] finish TotalSermonSearchActivity"));
            string screen = phone.Screen();
            // The values after the keyword are v1 to v9 = 12,3,4,5,6,7,8,9,10. The tabs show v1,
            // v2, v3, v4, then v9 for 강의, then v5, v6, v7, so v8 (9) appears nowhere.
            Assert.Contains("tabs *설교 (12) | 시리즈 (3) | 사경회 (4) | 단편 (5) | 강의 (10) | 세미나 (6) | 교직원 (7) | 부교역자 (8)", screen);
            // The keyword is shown percent-decoded as 사랑, and the first tab asks for Scategory=N.
            Assert.Contains("webView WebView url=" + Site + "/Sermon/SermonTotalResult.aspx?Scategory=N&Keyword=사랑", screen);
            phone.Run("tab 7");
            // Tab index 7 asks for Scategory=S with CategoryCode=4.
            Assert.Contains("webView WebView url=" + Site + "/Sermon/SermonTotalResult.aspx?Scategory=S&CategoryCode=4&Keyword=사랑", phone.Screen());

            phone.Run("link " + Site + "/Sermon/SermonView.aspx?Seq=3");
            Assert.Contains("fragments SERMONVIEW", phone.Screen());
            // btnActionBarBefore closes the sermon view, and a series link then opens the overlay.
            phone.Run("tap btnActionBarBefore", "link " + Site + "/Sermon/SermonList.aspx?Seq=44");
            Assert.Contains("webView_arg WebView url=" + Site + "/Sermon/SermonList.aspx?Seq=44", phone.Screen());
            phone.Run("tap backBtn_arg");
            // Closing the overlay shows the search result action bar again.
            Assert.Contains("layout SearchEndAction_Action", phone.Screen());

            // a sermon opened from a series that a sermon page opened
            phone.Run("link " + Site + "/Sermon/SermonView.aspx?Seq=3", "link " + Site + "/Sermon/SermonList.aspx?Seq=44",
                "link " + Site + "/Sermon/SermonView.aspx?Seq=5", "tap buttonBottomMenuBefore");
            // Before on the second sermon goes back only to the series list fragment it came from.
            Assert.Contains("fragments SERIESSERMONLIST", phone.Screen());
            Assert.Contains("layout SearchEndAction_Action", phone.Screen());
        }

        [Theory]
        [InlineData("^1^2^3^4^5^6^7^8^9", "설교 (1) | 시리즈 (2) | 사경회 (3) | 단편 (4) | 강의 (9) | 세미나 (5) | 교직원 (6) | 부교역자 (7)")]
        [InlineData("^1^2^3^4^5^6^7^8", "설교 (1) | 시리즈 (2) | 사경회 (3) | 단편 (0) | 강의 (8) | 세미나 (4) | 교직원 (5) | 부교역자 (6)")]
        public void ResultCountsComeInALongAndAShortForm(string counts, string titles)
        {
            using TestPhone phone = new TestPhone();
            phone.Run("start TotalSearchResultActivity URL=" + Site + "/Sermon/SermonTotalResult.aspx?Keyword=x" + counts);
            Assert.Contains("tabs *" + titles, phone.Screen());
        }
    }
}
