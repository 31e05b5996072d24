/*
 * Drive a TestPhone through the church pages with text commands (start, link, tap, back, button,
 * video, alert, install, scroll), then check the lines the phone logged and the text Screen()
 * prints. A link command gives the screen a URL. The asserts show what each URL turns into: an
 * "[intent]" log line, a fragment or web view on the screen, a dialog, or another activity at
 * Device.Top. Every test builds its own phone in a using statement, so no state carries over from
 * one test to the next.
 */
using Lanraria.Activitys;
using Xunit;

namespace Lanraria.Tests
{
    // The church info, community, news and giving screens (IntroActivity, NewsActivity, OnlineContributionActivity,
    // GomGom2Activity, SermonPilcheongActivity) and their links.
    public class ChurchPagesTests
    {
        /// <summary>
        /// Base of the links fed to the screens and of the URLs the web views are expected to show.
        /// </summary>
        const string Site = "http://m.church.example";

        [Fact]
        public void IntroPageLinksGoOutOrOpenPages()
        {
            using TestPhone phone = new TestPhone();
            // The tel link becomes a DIAL intent. The map app is installed between the two Map
            // links, so the log holds both a dmaps.kr web address and a daummaps route. The mailto
            // link's subject and body become SUBJECT and TEXT extras on a bare "mailto:". The
            // kakaolink intent ends at the KakaoTalk store page.
            phone.Run("start IntroActivity TYPE=2", "link tel:031-000-0000", "link http://m.church.example/Intro/Map^3",
                "install net.daum.android.map", "link http://m.church.example/Intro/Map^11",
                "link mailto:?subject=문의&body=안녕하세요", "link http://m.church.example/Office/APPROOM2^http://room.example.org/2",
                "link http://m.church.example/^KAKAOPLUS", "link intent:kakaolink://send?msg=hi#Intent;end;");
            Assert.True(phone.Logged("[intent] action=android.intent.action.DIAL data=tel:031-000-0000"));
            Assert.True(phone.Logged("[intent] action=android.intent.action.VIEW data=http://dmaps.kr/36wsi"));
            Assert.True(phone.Logged("[intent] action=android.intent.action.VIEW data=daummaps://route?sp=37.321864, 126.830883&ep=37.393013, 126.973143&by=PUBLICTRANSIT"));
            Assert.True(phone.Logged("[intent] action=android.intent.action.SENDTO data=mailto: android.intent.extra.SUBJECT=문의 android.intent.extra.TEXT=안녕하세요"));
            Assert.True(phone.Logged("[intent] action=android.intent.action.VIEW data=http://room.example.org/2"));
            Assert.True(phone.Logged("[intent] action=android.intent.action.VIEW data=http://plus.kakao.com/home/@lanraria"));
            Assert.True(phone.Logged("[intent] action=android.intent.action.VIEW data=market://details?id=com.kakao.talk"));

            // "Map" is tested before "Mac"
            phone.Run("link http://m.church.example/Mac/Map^1", "link http://m.church.example/Meditation/^12^10^Mac1");
            // The route's start point differs from the one for Map^11 above, so each Map number
            // picks its own starting place.
            Assert.True(phone.Logged("[intent] action=android.intent.action.VIEW data=daummaps://route?sp=37.475072, 126.981473&ep=37.393013, 126.973143&by=PUBLICTRANSIT"));
            Assert.Contains("fragments MACCHAIN", phone.Screen());
            // btnBack closes the MACCHAIN fragment. The ONAIRCHURCHSCHOOL link then opens notice
            // Seq=1778 in commonWebView, so that name must appear in Screen().
            phone.Run("tap btnBack", "link http://m.church.example/^ONAIRCHURCHSCHOOL");
            Assert.Contains("commonWebView WebView url=" + Site + "/News/NoticeView.aspx?Seq=1778", phone.Screen());
            // BackKeyButton first closes the notice view, so the next link is taken by the intro
            // page, which starts OnlineContributionActivity.
            phone.Run("tap BackKeyButton", "link http://m.church.example/^ONLINECONTRIBUTION");
            Assert.IsType<OnlineContributionActivity>(phone.Device.Top);
        }

        [Fact]
        public void IntroLinksThatOnlyNameMapOrMacAndShortMailLinks()
        {
            using TestPhone phone = new TestPhone();
            // Links that only contain Map or Mac, without the ^ parts, must open no fragment. In
            // the last mail link, "+" reads as a space and only the first "=" after each key
            // splits the pair, so "subject=1+1=2&body=a=b" gives SUBJECT "1 1=2" and TEXT "a=b".
            phone.Run("start IntroActivity TYPE=2", "link " + Site + "/Intro/Map.aspx?tab=2", "link " + Site + "/Meditation/ToDayMacChain.aspx?Day=2",
                "link mailto:?subject=문의", "link mailto:?subject=1+1=2&body=a=b");
            Assert.DoesNotContain("fragments", phone.Screen());
            Assert.True(phone.Logged("[intent] action=android.intent.action.SENDTO data=mailto: android.intent.extra.SUBJECT=문의"));
            Assert.True(phone.Logged("[intent] action=android.intent.action.SENDTO data=mailto: android.intent.extra.SUBJECT=1 1=2 android.intent.extra.TEXT=a=b"));

            using TestPhone home = new TestPhone().Home();
            home.Run("link " + Site + "/Meditation/ToDayMacChain.aspx");
            Assert.IsType<MainTitleActivity>(home.Device.Top);
        }

        [Fact]
        public void IntroAlertsAndVideo()
        {
            using TestPhone phone = new TestPhone();
            // Full-screen video turns the activity landscape. The back key must call the
            // CustomViewCallback, which logs "[video] hidden" in the WebView stub, and then end
            // landscape without leaving IntroActivity.
            phone.Run("start IntroActivity TYPE=1", "video");
            Assert.Contains("(landscape)", phone.Screen());
            phone.Run("back");
            Assert.True(phone.Logged("[video] hidden"));
            Assert.DoesNotContain("(landscape)", phone.Screen());
            Assert.IsType<IntroActivity>(phone.Device.Top);

            // A page alert becomes an app dialog with the title, the message and a 확인 button,
            // joined by " | " in Screen(). The second alert gets a different title, and that
            // dialog ignores the back key, so only 확인 closes it and leaves for MainTitleActivity.
            phone.Run("alert 이름을 입력하세요");
            Assert.Contains("dialog 경고 | 이름을 입력하세요 | 확인", phone.Screen());
            phone.Run("button 확인", "alert 불편건의가 접수되었습니다");
            Assert.Contains("dialog 완료 | 불편건의가 접수되었습니다 | 확인", phone.Screen());
            phone.Run("back");
            Assert.Contains("dialog 완료", phone.Screen());
            phone.Run("button 확인");
            Assert.IsType<MainTitleActivity>(phone.Device.Top);
        }

        [Fact]
        public void IntroBackFollowsItsScreenType()
        {
            using TestPhone phone = new TestPhone();
            phone.Run("start IntroActivity TYPE=8", "link http://m.church.example/Meditation/^12^10^Mac3");
            Assert.Contains("fragments MACCHAIN", phone.Screen());
            phone.Run("back");
            Assert.DoesNotContain("fragments", phone.Screen());
            // The trailing "\n" makes the match stop at the end of the layout name, so a longer
            // name beginning with actionbar_2 would not pass.
            Assert.Contains("layout actionbar_2\n", phone.Screen());
            phone.Run("back");
            Assert.IsType<MainTitleActivity>(phone.Device.Top);

            // For TYPE=12, the action bar's back and then the back key still leave IntroActivity
            // on top with no fragment. For TYPE=8 above, the second back reached
            // MainTitleActivity.
            phone.Run("start IntroActivity TYPE=12", "tap actionbar_back", "back");
            Assert.DoesNotContain("fragments", phone.Screen());
            Assert.IsType<IntroActivity>(phone.Device.Top);
        }

        [Fact]
        public void IntroBottomTopScrollsUpAndBottomBackActsAsTheBackKey()
        {
            using TestPhone phone = new TestPhone();
            // Describe adds scrollY only when it is not zero, so the missing "scrollY" after
            // BottomNavTop shows the view scrolled back to 0.
            phone.Run("start IntroActivity TYPE=2", "scroll CommonWebView 500");
            Assert.Contains("scrollY=500", phone.Screen());
            phone.Run("tap BottomNavTop");
            Assert.IsType<IntroActivity>(phone.Device.Top);
            Assert.DoesNotContain("scrollY", phone.Screen());
            // BottomNavBackward first closes what BottomNavMenu opened. Only a second press leaves
            // the activity.
            phone.Run("tap BottomNavMenu", "tap BottomNavBackward");
            Assert.DoesNotContain("fragments", phone.Screen());
            Assert.IsType<IntroActivity>(phone.Device.Top);
            phone.Run("tap BottomNavBackward");
            Assert.IsType<MainTitleActivity>(phone.Device.Top);
        }

        [Fact]
        public void NewsListsOpenTheirDetailAndPdf()
        {
            using TestPhone phone = new TestPhone();
            // "NoticeView^55" must load NoticeView.aspx?Seq=55. The back key then closes that
            // fragment and shows the TYPE=1 header, HeaderViewNew. TYPE=2 below shows
            // HeaderViewMain.
            phone.Run("start NewsActivity TYPE=1", "link " + Site + "/News/NoticeView^55");
            Assert.Contains("commonWebView WebView url=" + Site + "/News/NoticeView.aspx?Seq=55", phone.Screen());
            phone.Run("back");
            Assert.DoesNotContain("fragments", phone.Screen());
            Assert.Contains("layout HeaderViewNew", phone.Screen());

            phone.Run("start NewsActivity TYPE=2", "link " + Site + "/News/NewsView^56", "tap BackKeyButton");
            Assert.True(phone.Logged("[web] load " + Site + "/News/NewsView.aspx?Seq=56"));
            Assert.Contains("layout HeaderViewMain", phone.Screen());

            phone.Run("start NewsActivity TYPE=3", "video");
            Assert.Contains("activity NewsActivity (landscape)", phone.Screen());
            // With no app installed for application/pdf, the DATA link shows a dialog. After a
            // reader is installed for that type, the same link gives a VIEW intent with the file
            // URL and type=application/pdf.
            phone.Run("link " + Site + "/News/DATA^" + Site + "/files/a.pdf");
            Assert.Contains("dialog 경고 | pdf파일을 실행 할 앱이 없습니다. | 확인", phone.Screen());
            phone.Run("button 확인", "install com.adobe.reader application/pdf", "link " + Site + "/News/DATA^" + Site + "/files/a.pdf");
            Assert.True(phone.Logged("[intent] action=android.intent.action.VIEW data=" + Site + "/files/a.pdf type=application/pdf"));
            phone.Run("back");
            Assert.IsType<MainTitleActivity>(phone.Device.Top);
        }

        [Fact]
        public void OnlineGivingCopiesTheAccountNumber()
        {
            using TestPhone phone = new TestPhone();
            // The last ^ part, the account number, goes to the clipboard and a copy dialog opens.
            // The page title stays 온라인 헌금.
            phone.Run("start OnlineContributionActivity", "link " + Site + "/Office/^SHINHANBANK^신한은행^100-000-000000");
            Assert.True(phone.Logged("[clipboard] 100-000-000000"));
            Assert.Contains("dialog 복사 | 계좌번호가 복사 되었습니다. | 확인", phone.Screen());
            Assert.Contains("titletext TextView \"온라인 헌금\"", phone.Screen());
        }

        [Fact]
        public void GomGom2IndexOpensTheArticleAndBack()
        {
            using TestPhone phone = new TestPhone();
            // The two ^ numbers map in order to idx=12 and number=3 in the article URL.
            phone.Run("start GomGom2Activity", "link " + Site + "/Meditation/GomgomView^12^3");
            Assert.Contains("webview WebView url=" + Site + "/Meditation/GomgomView.aspx?idx=12&number=3", phone.Screen());
            phone.Run("tap btnBack");
            Assert.DoesNotContain("fragments", phone.Screen());
            Assert.Contains("actionbar_Title TextView \"곰곰이 생각\"", phone.Screen());
        }

        [Fact]
        public void RequiredSeriesTogglesItsInfoAndOpensASeries()
        {
            using TestPhone phone = new TestPhone();
            // Device.Log holds each logged line, and FindAll counts exact matches. Two infoShow
            // calls, with infoClose between them, show that the search button shows the info again
            // after the page's INFOCLOSE link.
            phone.Run("start SermonPilcheongActivity", "tap SermonTitleSearchButton", "link " + Site + "/Sermon/^INFOCLOSE", "tap SermonTitleSearchButton");
            Assert.Equal(2, phone.Device.Log.FindAll(l => l == "[js] javascript:infoShow();").Count);
            Assert.True(phone.Logged("[js] javascript:infoClose();"));
            phone.Run("link " + Site + "/Sermon/SermonList.aspx?Seq=3");
            Assert.Contains("webView_arg WebView url=" + Site + "/Sermon/SermonList.aspx?Seq=3", phone.Screen());
            // backBtn_arg must close the series fragment and return to the list headed by the
            // Seriestitle text.
            phone.Run("tap backBtn_arg");
            Assert.DoesNotContain("fragments", phone.Screen());
            Assert.Contains("Seriestitle TextView \"필청(必聽) 말씀 시리즈\"", phone.Screen());
        }
    }
}
