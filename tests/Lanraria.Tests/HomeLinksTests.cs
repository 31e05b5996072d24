/*
 * Drives a TestPhone from the home screen through links that MainWebViewClient receives. It then
 * checks the screen dump (open fragments, each web view's URL, headers, dialogs and the layout in
 * use) and the device log of media, intent, script and page events. A link carries its command
 * after a '^' marker, and further '^' segments are its arguments. Screens are matched by
 * substring, so a trailing newline pins an exact layout or fragment list. Each test disposes its
 * phone through using.
 */
using Lanraria.Activitys;
using Xunit;

namespace Lanraria.Tests
{
    // Links of the home page, routed by MainWebViewClient, and the pages they open.
    public class HomeLinksTests
    {
        const string Site = "http://m.church.example";

        [Fact]
        public void SermonPagePlaysSharesGoesFullScreenAndCloses()
        {
            using TestPhone phone = new TestPhone().Home();
            // A sermon page URL opens the SERMONVIEW fragment, whose sermonContent view loads that
            // same URL.
            phone.Run("link " + Site + "/Sermon/SermonView.aspx?Seq=99");
            Assert.Contains("fragments SERMONVIEW", phone.Screen());
            Assert.Contains("sermonContent WebView url=" + Site + "/Sermon/SermonView.aspx?Seq=99", phone.Screen());

            // The MediaPlayer segments are the action, the audio URL and a script. Start plays the
            // URL and runs the script in the page. Until waits for the start entry before the
            // script entry is checked.
            phone.Run("link " + Site + "/MediaPlayer^Start^http://media.church.example/99.mp3^javascript:playing();");
            phone.Until(() => phone.Logged("[media] start http://media.church.example/99.mp3"));
            Assert.True(phone.Logged("[js] javascript:playing();"));
            // Pause leaves the URL segment empty, yet it still pauses the audio started above.
            phone.Run("link " + Site + "/MediaPlayer^Pause^^javascript:paused();");
            Assert.True(phone.Logged("[media] pause http://media.church.example/99.mp3"));
            // SHARE sends its second segment as the shared text and its third as the subject,
            // through a chooser. A mailto link goes out as a plain VIEW intent.
            phone.Run("link " + Site + "/SHARE^은혜로운 설교 " + Site + "/s/99^주일 설교", "link mailto:?subject=설교&body=99");
            Assert.True(phone.Logged("[intent] chooser \"공유\" action=android.intent.action.SEND type=text/plain android.intent.extra.SUBJECT=주일 설교 android.intent.extra.TEXT=은혜로운 설교 " + Site + "/s/99"));
            Assert.True(phone.Logged("[intent] action=android.intent.action.VIEW data=mailto:?subject=설교&body=99"));
            // The sermon's text page loads in the same sermonContent view, with no new fragment.
            phone.Run("link " + Site + "/Sermon/SermonText.aspx?Seq=99");
            Assert.Contains("sermonContent WebView url=" + Site + "/Sermon/SermonText.aspx?Seq=99", phone.Screen());

            // Full-screen video turns the activity landscape. Back hides the video and keeps the
            // sermon fragment.
            phone.Run("video");
            Assert.Contains("activity MainTitleActivity (landscape)", phone.Screen());
            phone.Run("back");
            Assert.True(phone.Logged("[video] hidden"));
            Assert.Contains("fragments SERMONVIEW", phone.Screen());

            // btnActionBarBefore closes the sermon page and brings back the home action bar.
            phone.Run("tap btnActionBarBefore");
            Assert.DoesNotContain("fragments", phone.Screen());
            Assert.Contains("layout MainActionBarCustom", phone.Screen());
        }

        [Fact]
        public void SermonPageAudioReplaysSwitchesAndIsReleasedOnLeaving()
        {
            using TestPhone phone = new TestPhone().Home();
            phone.Run("link " + Site + "/Sermon/SermonView.aspx?Seq=99");
            // The argument is the tap that leaves the sermon page.
            phone.PlaysAudio("tap buttonBottomMenuHome");
        }

        [Fact]
        public void SeriesListAudioReplaysSwitchesAndIsReleasedOnLeaving()
        {
            using TestPhone phone = new TestPhone().Home();
            phone.Run("link " + Site + "/Sermon/Banner.aspx?idx=1234&TYPE=S^BANNER");
            phone.PlaysAudio("tap backBtn_arg");
        }

        [Fact]
        public void SeriesBannerOpensTheSeriesListWhoseSermonsOpenAndWhoseBackGoesHome()
        {
            using TestPhone phone = new TestPhone().Home();
            // The banner's idx and TYPE become Seq and Stype of the list page. For example,
            // idx=1234&TYPE=S gives SermonList.aspx?Seq=1234&Stype=S.
            phone.Run("link " + Site + "/Sermon/Banner.aspx?idx=1234&TYPE=S^BANNER");
            Assert.Contains("fragments SERIESSERMONLIST", phone.Screen());
            Assert.Contains("webView_arg WebView url=" + Site + "/Sermon/SermonList.aspx?Seq=1234&Stype=S", phone.Screen());
            phone.Run("tap backBtn_arg");
            Assert.DoesNotContain("fragments", phone.Screen());
            // The newline tells MainActionBarCustom apart from MainActionBarCustom1, the bar shown
            // over the series list.
            Assert.Contains("layout MainActionBarCustom\n", phone.Screen());

            // Opening a sermon from the list runs MediaClose in the page and stacks SERMONVIEW on
            // SERIESSERMONLIST.
            phone.Run("link " + Site + "/Sermon/Banner.aspx?idx=1234&TYPE=S^BANNER", "link " + Site + "/Sermon/SermonView.aspx?Seq=7");
            Assert.True(phone.Logged("[js] javascript:MediaClose();"));
            Assert.Contains("fragments SERIESSERMONLIST SERMONVIEW", phone.Screen());
            // Leaving the sermon pops only its own fragment, and actionBackBtn then closes the
            // list as well.
            phone.Run("tap btnActionBarBefore");
            Assert.Contains("fragments SERIESSERMONLIST", phone.Screen());
            Assert.Contains("layout MainActionBarCustom1", phone.Screen());
            phone.Run("tap actionBackBtn");
            Assert.DoesNotContain("fragments", phone.Screen());
        }

        [Theory]
        [InlineData("^NOTICE^17", "NOTICEVIEW", "/News/NoticeView.aspx?Seq=17", "\"공지사항\"")]
        [InlineData("^NEWS^18", "NEWSVIEW", "/News/NewsView.aspx?Seq=18", "\"뉴스\"")]
        public void NoticeAndNewsOpenTheirPage(string marker, string tag, string path, string title)
        {
            using TestPhone phone = new TestPhone().Home();
            // Each marker takes the number after it as Seq and sets its own header title. For
            // example, ^NOTICE^17 loads NoticeView.aspx?Seq=17.
            phone.Run("link " + Site + "/Default.aspx" + marker);
            string screen = phone.Screen();
            Assert.Contains("fragments " + tag, screen);
            Assert.Contains("commonWebView WebView url=" + Site + path, screen);
            Assert.Contains("headertext TextView " + title, screen);

            // A link off the site opens outside the app. A page alert shows as a dialog written as
            // title | message | button.
            phone.Run("link http://www.example.org/map", "alert 주차장 공사 중");
            Assert.True(phone.Logged("[intent] action=android.intent.action.VIEW data=http://www.example.org/map"));
            Assert.Contains("dialog 경고 | 주차장 공사 중 | 확인", phone.Screen());
            // Confirming the dialog reports the confirm result to the page, and back then closes
            // the fragment.
            phone.Run("button 확인", "back");
            Assert.True(phone.Logged("[page] result confirm"));
            Assert.DoesNotContain("fragments", phone.Screen());
        }

        [Fact]
        public void MacChainLinkOpensTheDailyReading()
        {
            using TestPhone phone = new TestPhone().Home();
            // The segments after /Meditation/ are month, day and a Mac number. For example,
            // ^12^10^Mac2 gives Month=12&Day=10&MacNum=2.
            phone.Run("link " + Site + "/Meditation/^12^10^Mac2");
            Assert.Contains("fragments MACCHAIN", phone.Screen());
            Assert.Contains("webViewMacChain WebView url=" + Site + "/Meditation/MacChainView.aspx?Month=12&Day=10&MacNum=2", phone.Screen());
            phone.Run("alert 읽기 완료");
            Assert.Contains("dialog 경고 | 읽기 완료 | 확인", phone.Screen());
            phone.Run("button 확인", "back");
            Assert.DoesNotContain("fragments", phone.Screen());
        }

        [Fact]
        public void GomGom2LinkOpensTheArticleWhoseListLinkOpensTheIndex()
        {
            using TestPhone phone = new TestPhone().Home();
            // Whatever follows ^GOMGOM2^ becomes the query of GomgomView.aspx.
            phone.Run("link " + Site + "/Default.aspx^GOMGOM2^idx=5&number=2");
            Assert.Contains("fragments GOMGOM2", phone.Screen());
            Assert.Contains("webview WebView url=" + Site + "/Meditation/GomgomView.aspx?idx=5&number=2", phone.Screen());
            Assert.Contains("txtTitle TextView \"곰곰이 생각\"", phone.Screen());

            // A ^LIST link from the article keeps GomGom2Activity on top and loads the index page
            // in it.
            phone.Run("link " + Site + "/Meditation/GomgomView.aspx?^LIST");
            Assert.IsType<GomGom2Activity>(phone.Device.Top);
            Assert.True(phone.Logged("[web] load " + Site + "/Meditation/GomgomIndex.aspx"));
        }

        [Fact]
        public void ViewersOpenWithAnAppElseWarn()
        {
            using TestPhone phone = new TestPhone().Home();
            // With no app for the file type, a warning dialog names that type. Each dialog is
            // dismissed before the next link.
            phone.Run("link " + Site + "/files/bulletin.pdf^PDF");
            Assert.Contains("dialog 경고 | pdf파일을 실행 할 앱이 없습니다. | 확인", phone.Screen());
            phone.Run("button 확인", "link " + Site + "/Prayer/PRAYERCARD_IMG^" + Site + "/files/card.jpg");
            Assert.Contains("dialog 경고 | 이미지 파일을 실행 할 앱이 없습니다. | 확인", phone.Screen());

            phone.Run("button 확인", "install com.adobe.reader application/pdf", "install com.example.gallery image/*",
                "link " + Site + "/News/NEWSPAPER_IMAGE^" + Site + "/files/paper.pdf",
                "link " + Site + "/Prayer/PRAYERCARD_IMG^" + Site + "/files/card.jpg");
            Assert.True(phone.Logged("[intent] action=android.intent.action.VIEW data=" + Site + "/files/paper.pdf type=application/pdf"));
            Assert.True(phone.Logged("[intent] action=android.intent.action.VIEW data=" + Site + "/files/card.jpg type=image/jpg"));
            Assert.DoesNotContain("dialog", phone.Screen());
        }

        [Theory]
        [InlineData("/^SERMONLIST^3", "TotalSermonListActivity type=0 category=3", "/Sermon/SermonList.aspx?Category=3")]
        [InlineData("/Meditation/^QT2", "TotalQTActivity type=1", "/Meditation/ToDayQT.aspx?Type=2")]
        [InlineData("/Meditation/^GRACEMISSION", "TotalQTActivity type=3", "/Meditation/GraceMission.aspx")]
        [InlineData("/Meditation/FAMILYWORSHIP", "IntroActivity TYPE=7", "/Meditation/FamilyWorship.aspx")]
        [InlineData("/Meditation/CATECHISM", "IntroActivity TYPE=14", "/Meditation/Catechism.aspx")]
        public void ScreenLinksStartTheirScreenOnItsFirstPage(string link, string started, string page)
        {
            using TestPhone phone = new TestPhone().Home();
            // Each screen link starts its activity with the extras shown in the log and opens on
            // its first page. For example, ^SERMONLIST^3 passes category=3 and loads
            // SermonList.aspx?Category=3.
            phone.Run("link " + Site + link);
            Assert.True(phone.Logged("[activity] start " + started));
            Assert.Contains("url=" + Site + page, phone.Screen());
        }

        [Fact]
        public void LinkOrderRules()
        {
            using TestPhone phone = new TestPhone().Home();
            // a newspaper image is not news, though "^NEWS" is tested first
            phone.Run("link " + Site + "/News/NEWSPAPER_IMAGE^" + Site + "/files/paper.pdf");
            Assert.Contains("dialog 경고 | pdf파일을 실행 할 앱이 없습니다.", phone.Screen());
            phone.Run("button 확인");
            // a banner off the church's site opens outside; a sermon banner opens the sermon; one on the site that is no sermon does nothing
            phone.Run("link http://www.example.org/event.html^BANNER", "link " + Site + "/Event/Banner.aspx^BANNER");
            Assert.True(phone.Logged("[intent] action=android.intent.action.VIEW data=http://www.example.org/event.html"));
            // The on-site banner that is not a sermon sends no intent at all.
            Assert.False(phone.Logged("[intent] action=android.intent.action.VIEW data=" + Site + "/Event/Banner.aspx"));
            Assert.DoesNotContain("fragments", phone.Screen());
            // a sermon banner opens one sermon page, even when its own URL is a sermon page
            phone.Run("link " + Site + "/Sermon/SermonView.aspx?TYPE=M&idx=5678^BANNER");
            // TYPE and idx are read wherever they sit in the query, so TYPE=M&idx=5678 gives
            // Seq=5678&Stype=M. The newline shows that only one fragment is open.
            Assert.Contains("fragments SERMONVIEW\n", phone.Screen());
            Assert.Contains("sermonContent WebView url=" + Site + "/Sermon/SermonView.aspx?Seq=5678&Stype=M", phone.Screen());
            // a series banner whose idx is last and short
            phone.Run("back", "link " + Site + "/Sermon/Banner.aspx?TYPE=S&idx=12^BANNER");
            // With idx last and only two digits long, Seq=12 is still read whole.
            Assert.Contains("webView_arg WebView url=" + Site + "/Sermon/SermonList.aspx?Seq=12&Stype=S", phone.Screen());
            // With the network off, a notice link only shows the connection toast and opens
            // nothing.
            phone.Run("back", "network off", "link " + Site + "/Default.aspx^NOTICE^1");
            Assert.True(phone.Logged("[toast] LTE / Wi-fi 연결이 필요합니다"));
            Assert.DoesNotContain("fragments", phone.Screen());
        }
    }
}
