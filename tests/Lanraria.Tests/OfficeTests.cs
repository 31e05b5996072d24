/*
 * Drives the office screens reached from the menu page and checks what each link marker opens.
 * Each test starts the app, taps the menu, and follows a MainMenu.aspx link whose caret-separated
 * marker after '?' picks the screen. It then reads the screen dump (view id, type, and url or
 * text), the dialogs raised by page alerts and confirms, and the log. Counting loads of a list
 * page shows that finishing a form reloads the list it came from. Every test disposes its phone,
 * which asserts that no crash was recorded.
 */
using Android.OS;
using Lanraria.Activitys;
using Lanraria.CommonCodes;
using Lanraria.Fragments;
using Xunit;

namespace Lanraria.Tests
{
    // The office screens opened from the menu: worship application, Bible guide, education application, baptism.
    public class OfficeTests
    {
        /// <summary>
        /// Every link and expected url is built on this host, and the screen dump is compared on
        /// full urls, so it has to match the host the app loads.
        /// </summary>
        const string Site = "http://m.church.example";

        /// <summary>
        /// Opens home, taps menuOpen to show the menu page, then follows its link with the marker
        /// appended, so "^APPLYWORSHIP" becomes .../MainMenu.aspx?^APPLYWORSHIP; the phone returned
        /// is on whatever screen that marker opens.
        /// </summary>
        static TestPhone FromMenu(string marker)
        {
            TestPhone phone = new TestPhone().Home();
            phone.Run("tap menuOpen", "link " + Site + "/MainMenu.aspx?" + marker);
            return phone;
        }

        /// <summary>
        /// Counts log lines equal to the load line for url, so a load of the same page with a query
        /// string is not counted.
        /// </summary>
        static int Loads(TestPhone phone, string url)
        {
            return phone.Device.Log.FindAll(l => l == "[web] load " + url).Count;
        }

        [Fact]
        public void WorshipApplicationAndCancellationConfirmAndReloadTheList()
        {
            using TestPhone phone = FromMenu("^APPLYWORSHIP");
            Assert.Contains("LCAATitle TextView \"예배신청\"", phone.Screen());
            // The ^APPLY^7 marker opens the write form, passing the number on as params=7.
            phone.Run("link " + Site + "/Office/ApplyWorship.aspx?^APPLY^7");
            Assert.Contains("myWebView WebView url=" + Site + "/Office/ApplyWorshipWrite.aspx?params=7", phone.Screen());
            // A further link inside the form stays in the same web view instead of opening another
            // screen.
            phone.Run("link " + Site + "/Office/ApplyWorshipWrite.aspx?params=7&step=2");
            Assert.Contains("myWebView WebView url=" + Site + "/Office/ApplyWorshipWrite.aspx?params=7&step=2", phone.Screen());
            // A page confirm shows a two-button dialog.
            phone.Run("confirm 신청하시겠습니까?");
            Assert.Contains("dialog 경고 | 신청하시겠습니까? | 확인 / 취소", phone.Screen());
            // Choosing cancel is reported back to the page as a cancel result, and an alert shows
            // a dialog with only one button.
            phone.Run("button 취소", "alert 이름을 입력하세요");
            Assert.True(phone.Logged("[page] result cancel"));
            Assert.Contains("dialog 경고 | 이름을 입력하세요 | 확인", phone.Screen());
            // The back press comes while the completion dialog is up and does not dismiss it, as
            // the next assertion shows.
            phone.Run("button 확인", "alert 신청 완료 되었습니다.", "back");
            Assert.Contains("dialog 완료 | 신청 완료 되었습니다. | 확인", phone.Screen());
            phone.Run("button 확인");
            Assert.DoesNotContain("fragments", phone.Screen());
            // Two loads: one when the menu opened the list and one when the finished form closed.
            Assert.Equal(2, Loads(phone, Site + "/Office/ApplyWorship.aspx"));

            phone.Run("link " + Site + "/Office/ApplyWorship.aspx?^CANCEL^7");
            Assert.Contains("myWebView WebView url=" + Site + "/Office/ApplyWorshipCancel.aspx?params=7", phone.Screen());
            // Confirming the cancel alert closes the cancel page and reloads the list a third
            // time.
            phone.Run("alert 신청취소 되었습니다.", "button 확인");
            Assert.DoesNotContain("fragments", phone.Screen());
            Assert.Equal(3, Loads(phone, Site + "/Office/ApplyWorship.aspx"));
            // The write form's title-bar search button leaves for the sermon search activity.
            phone.Run("link " + Site + "/Office/ApplyWorship.aspx?^APPLY^8", "tap titlebar_right_search");
            Assert.IsType<TotalSermonSearchActivity>(phone.Device.Top);
        }

        [Fact]
        public void WorshipFormHostedByTheHomeScreenClosesOnCancelAndCompletion()
        {
            using TestPhone phone = new TestPhone().Home();
            // Opens the worship form as a fragment of the home activity, with the form url in
            // "Path" and "main" as "type".
            void Open()
            {
                Bundle bundle = new Bundle();
                bundle.PutString("Path", Site + "/Office/ApplyWorshipWrite.aspx?params=7");
                bundle.PutString("type", "main");
                // The move runs on the device's UI thread, and the cast needs the home activity on
                // top, which Home() guarantees.
                phone.Device.Invoke(() => LayoutNavigation.BaseFragmentMove<ApplyWorshipFragment>((MainTitleActivity)phone.Device.Top, bundle, "APPLYWORSHIP"));
                Assert.Contains("fragments APPLYWORSHIP", phone.Screen());
            }
            Open();
            // A ^CANCEL link on the form closes it without any dialog.
            phone.Run("link " + Site + "/Office/ApplyWorshipWrite.aspx?^CANCEL");
            Assert.DoesNotContain("fragments", phone.Screen());
            Open();
            // Confirming the completion alert also closes the form and leaves the home action bar
            // in place.
            phone.Run("alert 신청 완료 되었습니다.", "button 확인");
            Assert.DoesNotContain("fragments", phone.Screen());
            Assert.Contains("layout MainActionBarCustom", phone.Screen());
        }

        [Theory]
        [InlineData("^THEMATIC", "/Sermon/BibleGuide_Thematic.aspx", "말씀가이드(주제별)")]
        [InlineData("^SITUATION", "/Sermon/BibleGuide_Situation.aspx", "말씀가이드(상황별)")]
        [InlineData("^YEARLY", "/Sermon/BibleGuide_Yearly.aspx", "말씀가이드(년도별)")]
        public void BibleGuideListsOpenTheirPage(string marker, string page, string title)
        {
            using TestPhone phone = FromMenu("^BIBLEGUIDE");
            // The guide page opens first in its own web view, not as a fragment.
            Assert.Contains("totalwebview WebView url=" + Site + "/Sermon/BibleGuide.aspx", phone.Screen());
            // Each marker stacks a BIBLEGUIDE fragment that loads its list page under that list's
            // title; the previous button pops it back to the guide page.
            phone.Run("link " + Site + "/Sermon/BibleGuide.aspx?" + marker);
            Assert.Contains("fragments BIBLEGUIDE", phone.Screen());
            Assert.Contains("webView WebView url=" + Site + page, phone.Screen());
            Assert.Contains("actionbar_textview TextView \"" + title + "\"", phone.Screen());
            phone.Run("tap actionbar_previous_button");
            Assert.DoesNotContain("fragments", phone.Screen());
            Assert.Contains("LCAATitle TextView \"말씀가이드\"", phone.Screen());
        }

        [Fact]
        public void BibleGuideListOpensItsViewAndSermons()
        {
            using TestPhone phone = FromMenu("^BIBLEGUIDE");
            // The view link with idx=4 stacks a second fragment, under the tag
            // BIBLEHUIDESITUATIONVIEW, on the list.
            phone.Run("link " + Site + "/Sermon/BibleGuide.aspx?^SITUATION", "link " + Site + "/Sermon/BibleGuide_SituationView.aspx?idx=4");
            Assert.Contains("fragments BIBLEGUIDE BIBLEHUIDESITUATIONVIEW", phone.Screen());
            // Previous pops only the view, so the sermon link then stacks SERMONVIEW on the same
            // list.
            phone.Run("tap actionbar_previous_button", "link " + Site + "/Sermon/SermonView.aspx?Seq=5");
            Assert.Contains("fragments BIBLEGUIDE SERMONVIEW", phone.Screen());
            // A series link from the sermon view opens an overlay web view with its own back
            // button.
            phone.Run("link " + Site + "/Sermon/SermonList.aspx?Seq=6");
            Assert.Contains("webView_arg WebView url=" + Site + "/Sermon/SermonList.aspx?Seq=6", phone.Screen());
            // Closing the overlay shows the situation list's title again.
            phone.Run("tap backBtn_arg");
            Assert.Contains("actionbar_textview TextView \"말씀가이드(상황별)\"", phone.Screen());
        }

        [Fact]
        public void EducationRequestConfirmsOpensThePdfAndTheBaptismIndex()
        {
            using TestPhone phone = FromMenu("^APPEDUAPPLY");
            phone.Run("link " + Site + "/Office/Education.aspx?^REQUEST^21");
            // ^REQUEST^21 passes the number on as idx=21.
            Assert.Contains("webView WebView url=" + Site + "/Office/EducationRequest.aspx?idx=21", phone.Screen());
            Assert.Contains("actionbar_textview TextView \"교육신청\"", phone.Screen());
            // Confirming the receipt alert closes the form and reloads Education.aspx, the second
            // load.
            phone.Run("alert 교육신청 접수 되었습니다.", "button 확인");
            Assert.DoesNotContain("fragments", phone.Screen());
            Assert.Equal(2, Loads(phone, Site + "/Office/Education.aspx"));

            // the back key closes the menu, then the request form, then goes home
            phone.Run("tap newlifebotmentRightMenu", "back");
            Assert.DoesNotContain("fragments", phone.Screen());
            phone.Run("link " + Site + "/Office/Education.aspx?^REQUEST^21", "back");
            Assert.DoesNotContain("fragments", phone.Screen());
            // Back from the request form leaves the education activity on top.
            Assert.IsType<EduRequestActivity>(phone.Device.Top);

            // The cancel page opens and its own previous button closes it.
            phone.Run("link " + Site + "/Office/Education.aspx?^CANCEL^21", "tap webview_prev_btn");
            Assert.True(phone.Logged("[web] load " + Site + "/Office/EducationCancel.aspx?idx=21"));
            Assert.DoesNotContain("fragments", phone.Screen());
            // A handler for application/pdf is installed first, so the ^PDF^ link, whose remainder
            // is the file url, can be sent as a VIEW intent with that type.
            phone.Run("install com.adobe.reader application/pdf", "link " + Site + "/Office/Education.aspx?^PDF^" + Site + "/files/edu.pdf");
            Assert.True(phone.Logged("[intent] action=android.intent.action.VIEW data=" + Site + "/files/edu.pdf type=application/pdf"));
            phone.Run("link " + Site + "/Office/Education.aspx?^BAPTISM^5");
            Assert.Contains("webView WebView url=" + Site + "/Office/BaptismIndex.aspx?params=5", phone.Screen());
            // The center bottom-menu button returns to the home activity.
            phone.Run("tap actionbar_previous_button", "tap newlifebotmentCenterMenu");
            Assert.IsType<MainTitleActivity>(phone.Device.Top);
        }

        [Theory]
        [InlineData("^APPLYBAPTISM", "/Office/ApplyBaptism.aspx", "세례/학습/입교 신청")]
        [InlineData("^APPLYINFANTBAPTISM", "/Office/ApplyInfantBaptism.aspx", "유아세례 신청")]
        public void BaptismFormsFromTheMenuAndFromTheEducationPage(string marker, string page, string title)
        {
            using TestPhone phone = FromMenu("^BAPTISM^3");
            Assert.Contains("webView WebView url=" + Site + "/Office/BaptismIndex.aspx?params=3", phone.Screen());
            // Each form marker opens its form in myWebView, titled on the title bar.
            phone.Run("link " + Site + "/Office/BaptismIndex.aspx?" + marker);
            Assert.Contains("myWebView WebView url=" + Site + page, phone.Screen());
            Assert.Contains("titlebar_title_name TextView \"" + title + "\"", phone.Screen());
            phone.Run("alert 신청 되었습니다.", "button 확인");
            // The trailing newline shows that BAPTISMINDEX is the only fragment left once the form
            // closes.
            Assert.Contains("fragments BAPTISMINDEX\n", phone.Screen());
            Assert.Contains("actionbar_textview TextView \"세례교육신청\"", phone.Screen());
            phone.Run("tap actionbar_previous_button");
            Assert.DoesNotContain("fragments", phone.Screen());
            Assert.IsType<MainTitleActivity>(phone.Device.Top);

            // Reached from the education activity instead, the form's home button closes only the
            // form and goes back to the index it came from, still with params=5.
            phone.Run("start EduRequestActivity", "link " + Site + "/Office/Education.aspx?^BAPTISM^5", "link " + Site + "/Office/BaptismIndex.aspx?" + marker, "tap titlebar_right_home");
            Assert.Contains("fragments BAPTISMINDEX\n", phone.Screen());
            Assert.Contains("webView WebView url=" + Site + "/Office/BaptismIndex.aspx?params=5", phone.Screen());
        }
    }
}
