/*
 * Intercepts each link tapped inside the menu web page and turns the decoded URL into app
 * navigation, so the WebView never loads the link itself. ShouldOverrideUrlLoading first checks
 * connectivity. It then walks an if/else chain of caret-prefixed tokens such as ^HOME or ^SERMON.
 * Most tokens pop the menu off the back stack, start a target activity with an integer extra, play
 * a fade and finish the current activity. Other tokens open an outside app or web page, show a
 * fragment in place, or just close the menu. Every branch shares the fragment, activity and page
 * type given to the constructor.
 */
using System;
using System.Web;
using Android.Content;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Fragment = AndroidX.Fragment.App.Fragment;
using static Lanraria.CommonCodes.LayoutNavigation;
using Lanraria.Activitys;

namespace Lanraria.Fragments
{
    /// <summary>
    /// WebView client for the menu page. It keeps the host activity, the menu fragment and a page
    /// kind, and reads them on every intercepted tap.
    /// </summary>
    public class MenuWebViewClient : WebViewClient
    {
        /// <summary>
        /// Menu fragment whose own FragmentManager is searched for the MENUFRAG tag when the menu
        /// closes. No other branch reads it.
        /// </summary>
        Fragment menuFrag;
        /// <summary>
        /// Host activity, used for the network check, the fragment manager that gets popped, the
        /// context of every Intent, and the activity that is finished after internal navigation.
        /// When ^CLOSE arrives on a MAIN page it is also cast to CommonCodes.BaseActivity, so in
        /// that case it must derive from that class.
        /// </summary>
        AppCompatActivity wActivity;
        /// <summary>
        /// Page kind supplied by the creator. Only the exact, case-sensitive value MAIN changes
        /// behaviour: it triggers ActiveOnResume after the menu closes.
        /// </summary>
        string PAGETYPE;
        /// <summary>
        /// Stores the three references without checks. A null activity, or a null fragment when
        /// ^CLOSE is handled, only shows up later as an exception inside ShouldOverrideUrlLoading.
        /// </summary>
        public MenuWebViewClient(Fragment frag, AppCompatActivity activity, string pagetype)
        {
            this.menuFrag = frag;
            this.wActivity = activity;
            this.PAGETYPE = pagetype;
        }
        /// <summary>
        /// Handles each navigation the menu page starts. It gates the URL on connectivity, decodes
        /// it, and runs the first branch whose token appears in it; a URL with no known token
        /// matches no branch and changes nothing.
        /// </summary>
        [Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
        public override bool ShouldOverrideUrlLoading(WebView view, string urlEncode)
        {
            bool netWorkState;
            // The connection info may be null, and the test below counts null as offline, the same
            // as a network that exists but is not connected.
            var networkInfo = CommonCodes.Util.GetConnectionStatus(wActivity);
            netWorkState = networkInfo != null && networkInfo.IsConnected ? true : false;
            // With no connection, only a URL whose decoded text contains ^CLOSE gets past this
            // check. Every other tap shows a short toast and returns at once.
            if (!netWorkState && !HttpUtility.UrlDecode(urlEncode).Contains("^CLOSE")) // 메뉴 닫기는 네트워크 없이도 동작
            {
                Toast.MakeText(wActivity, "LTE / Wi-fi 연결이 필요합니다.", ToastLength.Short).Show();
                // Returning true stops the WebView from following the link while offline. The
                // fragment stack and the activity are left exactly as they were.
                return true;
            }
            // Decoding lets tokens match even when the page percent-encodes the caret; for example
            // %5EHOME decodes to ^HOME. Tokens are tested with Contains in the order written
            // below. The first branch whose token appears anywhere in the URL wins, and any later
            // token in the same URL is ignored.
            var urlDecode = HttpUtility.UrlDecode(urlEncode);
            if(urlDecode.Contains("^CLOSE"))
            {
                // Fragment removal and back-stack pops change the UI, so they go through
                // RunOnUiThread. That call runs the block at once when already on the UI thread
                // and posts it otherwise.
                wActivity.RunOnUiThread(() =>
                {
                    // The dimming overlay is looked up in the activity's own fragment manager
                    // under the tag OPACITY. If no fragment carries that tag, the lookup yields
                    // null and that null is handed to the removal helper as is.
                    Fragment fromOpacity = wActivity.SupportFragmentManager.FindFragmentByTag("OPACITY");
                    BaseRemoveAniRightAndLeftFragment(wActivity, fromOpacity);

                    // The menu is looked up through menuFrag's own FragmentManager rather than the
                    // activity's, so menuFrag must still be attached when ^CLOSE arrives.
                    Fragment toMenuFrag = menuFrag.FragmentManager.FindFragmentByTag("MENUFRAG");
                    BaseRemoveAniRightAndLeftFragment(wActivity, toMenuFrag);

                    // After the animated removals, popping by name with the inclusive flag drops
                    // the named entry and every entry stacked above it. OPACITY is cleared first
                    // and MENUFRAG second. A name that is not on the stack leaves the stack
                    // unchanged and the call returns false.
                    wActivity.SupportFragmentManager.PopBackStackImmediate("OPACITY", FragmentManager.PopBackStackInclusive);
                    wActivity.SupportFragmentManager.PopBackStackImmediate("MENUFRAG", FragmentManager.PopBackStackInclusive);


                    // Only a MAIN page is told to resume. The cast throws InvalidCastException if
                    // the host activity is not a CommonCodes.BaseActivity.
                    if (PAGETYPE == "MAIN")
                    {
                        ((CommonCodes.BaseActivity)wActivity).ActiveOnResume();
                    }
                });
            }
            else if (urlDecode.Contains("^HOME"))
            {//홈으로가기
                // The internal destinations share one sequence. Pop the top back-stack entry,
                // start the target with ClearTop plus NewTask, and call OverridePendingTransition
                // right after StartActivity so the fade applies to that switch. Then call Finish
                // so Back does not return to this activity.
                wActivity.RunOnUiThread(() =>
                {
                    // With no name, PopBackStackImmediate removes only the topmost entry. On an
                    // empty stack it returns false and the launch below still runs.
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    // SetFlags replaces any flags already on the Intent and AddFlags then adds to
                    // them, so the result is exactly ClearTop plus NewTask. MainTitleActivity
                    // receives no extras.
                    Intent intent = new Intent(wActivity, typeof(MainTitleActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^INTRO"))
            {//교회소개
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    // IntroActivity serves many menu items and tells them apart by an integer
                    // extra under the key TYPE. ^INTRO sends 1, ^MAP 2 and ^EXNUMBER 3. The later
                    // branches continue with 4 and 5 here, and other values up to 15 for ^APPROOM.
                    Intent intent = new Intent(wActivity, typeof(IntroActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("TYPE", 1);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^MAP"))
            {//찾아오시는길
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(IntroActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("TYPE", 2);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^EXNUMBER"))
            {//통계
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(IntroActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("TYPE", 3);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^WORSHIPSCHEDULE"))
            {//예배일정
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    // ^WORSHIPSCHEDULE sends 4 and ^LIVESCHEDULE below sends 5. Both reuse the
                    // IntroActivity pattern unchanged.
                    Intent intent = new Intent(wActivity, typeof(IntroActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("TYPE", 4);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^LIVESCHEDULE"))
            {//생방송일정
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(IntroActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                       .PutExtra("TYPE", 5);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^SERMON"))
            {//설교말씀
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    // TotalSermonListActivity reads its extra under the lowercase key type, not
                    // TYPE. Extra keys are case-sensitive, so each receiver must use the key its
                    // sender writes. The values run from 0 for ^SERMON through 8 for ^OUTSIDE.
                    Intent intent = new Intent(wActivity, typeof(TotalSermonListActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("type", 0);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^SERIES"))
            {
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(TotalSermonListActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("type", 1);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^BIBLECLASS"))
            {//성경공부
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(TotalSermonListActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("type", 2);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^SHORTSERMON"))
            {//청년부
                // ^SHORTSERMON does not contain ^SERMON as a substring, because its caret comes
                // before SHORT, so the earlier ^SERMON branch does not catch it.
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(TotalSermonListActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("type", 3);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^LESSON"))
            {//여전도회
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(TotalSermonListActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("type", 4);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^SEMINAR"))
            {//중등부
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(TotalSermonListActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("type", 5);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^EMPLOYEE"))
            {//고등부
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(TotalSermonListActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("type", 6);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^SUBMAN"))
            {//장년부
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(TotalSermonListActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("type", 7);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^OUTSIDE"))
            {//외부강의
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(TotalSermonListActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("type", 8);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^QT"))
            {//MMQT
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    // TotalQTActivity is started without extras, so a single branch covers it.
                    Intent intent = new Intent(wActivity, typeof(TotalQTActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^GRACEMISSION"))
            {//선교
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    // ^GRACEMISSION sends TYPE 6 to IntroActivity.
                    Intent intent = new Intent(wActivity, typeof(IntroActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("TYPE", 6);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^FAMILYWORSHIP"))
            {//가정예배
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(IntroActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("TYPE", 7);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^CATECHISM"))
            {//요리문답
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    // ^CATECHISM sends 14, a value outside the 8 to 11 run used by the
                    // neighbouring IntroActivity branches.
                    Intent intent = new Intent(wActivity, typeof(IntroActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("TYPE", 14);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^MACCHAIN"))
            {//맥체인
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(IntroActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("TYPE", 8);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^WESTMINSTER"))
            {//웨스트민스터
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(IntroActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("TYPE",9);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^JONATHAN"))
            {//죠나단
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    // ^JONATHAN also sends TYPE 6, so IntroActivity receives the same extra here
                    // as for ^GRACEMISSION.
                    Intent intent = new Intent(wActivity, typeof(IntroActivity))
                           .SetFlags(ActivityFlags.ClearTop)
                           .AddFlags(ActivityFlags.NewTask)
                           .PutExtra("TYPE", 6);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^NOTICE"))
            {//공지사항
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    // NewsActivity is keyed by TYPE: 1 for ^NOTICE, 2 for ^NEWS and 3 for ^PAPER.
                    Intent intent = new Intent(wActivity, typeof(NewsActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("TYPE", 1);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^NEWS"))
            {//웹소식
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(NewsActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("TYPE", 2);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^PAPER"))
            {//주보
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(NewsActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("TYPE", 3);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^PRAY"))
            {//중보기도
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    // ^PRAY sends 10 and ^COMMENT below sends 11 to IntroActivity.
                    Intent intent = new Intent(wActivity, typeof(IntroActivity))
                         .SetFlags(ActivityFlags.ClearTop)
                         .AddFlags(ActivityFlags.NewTask)
                         .PutExtra("TYPE", 10);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^COMMENT"))
            {//건의사항
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(IntroActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("TYPE", 11);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^FACEBOOK"))
            {//페이스북
                // The installed-package check runs on the calling thread, before RunOnUiThread.
                // The block only reads the captured boolean.
                var checkFaceBookApp = CommonCodes.Util.getPackageList(wActivity, "com.facebook.katana");
                wActivity.RunOnUiThread(() =>
                {
                    if (checkFaceBookApp)
                    {
                        //https://developers.facebook.com/docs/sharing/android
                        var urlstr = @"https://www.facebook.com/100000000000000";
                        // The app-specific link wraps urlstr. If starting that link throws, for
                        // example because no activity handles its scheme, the catch opens urlstr
                        // as a plain web link instead. The finally block applies the fade
                        // whichever Intent was started.
                        try
                        {
                            Intent faceBookAppIntent = new Intent(Intent.ActionView);
                            faceBookAppIntent.SetData(Android.Net.Uri.Parse("fb://facewebmodal/f?href=" + urlstr));
                            wActivity.StartActivity(faceBookAppIntent);
                        }
                        catch
                        {
                            Intent faceBookUrlIntent = new Intent(Intent.ActionView);
                            faceBookUrlIntent.SetData(Android.Net.Uri.Parse(urlstr));
                            wActivity.StartActivity(faceBookUrlIntent);
                        }
                        finally
                        {
                            wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                        }
                    }
                    else
                    {
                        // Without the app installed, a fixed web address is opened directly. No
                        // try block is needed because any installed browser can handle it.
                        Intent faceBookUrlIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(@"https://www.facebook.com/examplechurch"));
                        wActivity.StartActivity(faceBookUrlIntent);
                        wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    }
                });
            }
            else if (urlDecode.Contains("^FLICKR"))
            {//플리커
                // Outside links open in whichever app handles the URL. They run directly, without
                // RunOnUiThread, and neither pop the back stack nor finish the activity. Returning
                // from the other app therefore lands on the same screen with the fragments
                // unchanged.
                Intent flickrUrlIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(@"https://www.flickr.com/photos/examplechurch/sets"));
                wActivity.StartActivity(flickrUrlIntent);
                wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
            }
            else if (urlDecode.Contains("^KAKAO"))
            {
                // The same installed-app check as above. Here, though, the app Intent is started
                // directly, and only the web fallback goes through RunOnUiThread.
                bool checkKakaoApp = CommonCodes.Util.getPackageList(wActivity, "com.kakao.talk");
                //^KAKAO카카오톡
                if (checkKakaoApp)
                {
                    Intent kakaoAppIntent = new Intent(Intent.ActionView);
                    String strLink = "kakaoplus://plusfriend/home/@examplechurch";
                    kakaoAppIntent.SetData(Android.Net.Uri.Parse(strLink));
                    wActivity.StartActivity(kakaoAppIntent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                }
                else
                {
                    wActivity.RunOnUiThread(() =>
                    {
                        Intent kakaoWebIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://plus.kakao.com/home/@examplechurch"));
                        wActivity.StartActivity(kakaoWebIntent);
                        wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    });
                }
            }
            else if (urlDecode.Contains("^KSTORY"))
            {
                // This token always opens the web page. No installed-app check is made for it.
                wActivity.RunOnUiThread(() =>
                {
                    Intent kakaoWebIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://story.kakao.com/ch/examplechurch"));
                    wActivity.StartActivity(kakaoWebIntent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                });
            }
            else if (urlDecode.Contains("^TWITTER"))
            {//트위터
                var checkTwitterApp = CommonCodes.Util.getPackageList(wActivity, "com.twitter.android");
                wActivity.RunOnUiThread(() =>
                {
                    if (checkTwitterApp)
                    {
                        Intent twitterAppIntent = new Intent(Intent.ActionView);
                        // The address for the installed app comes from Util.getTwitterPageURL.
                        // Only the web fallback address is written inline here.
                        var twitterPage = CommonCodes.Util.getTwitterPageURL(wActivity);
                        twitterAppIntent.SetData(Android.Net.Uri.Parse(twitterPage));
                        wActivity.StartActivity(twitterAppIntent);
                        wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    }
                    else
                    {
                        Intent twitterWebIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(@"https://mobile.twitter.com/examplechurch"));
                        wActivity.StartActivity(twitterWebIntent);
                        wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    }
                });
            }
            else if (urlDecode.Contains("^LOST"))
            {//트위터
                // Same flow as ^TWITTER, with a different page source, Util.getTwitterPageURLLOST,
                // and a different web fallback.
                var checkTwitterApp = CommonCodes.Util.getPackageList(wActivity, "com.twitter.android");
                wActivity.RunOnUiThread(() =>
                {
                    if (checkTwitterApp)
                    {
                        Intent twitterAppIntent = new Intent(Intent.ActionView);
                        var twitterPage = CommonCodes.Util.getTwitterPageURLLOST(wActivity);
                        twitterAppIntent.SetData(Android.Net.Uri.Parse(twitterPage));
                        wActivity.StartActivity(twitterAppIntent);
                        wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    }
                    else
                    {
                        Intent twitterWebIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(@"https://twitter.com/examplechurch_lost"));
                        wActivity.StartActivity(twitterWebIntent);
                        wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    }
                });
            }
            else if (urlDecode.Contains("^QNA"))
            {//Q&A
                // ^QNA sends 13 to IntroActivity.
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(IntroActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("TYPE", 13);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^APPCAR"))
            {//오시는길 앱 true;
                // Splitting on the caret puts the token text at index 1 and the target at index 2
                // when the token is the first caret segment. For example, x^APPCAR^y:z gives [x,
                // APPCAR, y:z]. A target that itself contains a caret is cut at that caret. A
                // missing or blank target makes this branch do nothing.
                string[] splitUrl = urlDecode.Split('^');
                if (splitUrl.Length > 2 && !string.IsNullOrWhiteSpace(splitUrl[2]))
                {
                    Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(splitUrl[2]));
                    // Adding the browsable category and clearing the component and selector leaves
                    // only the action, data and category for resolution. The system then picks a
                    // handler for the link itself rather than any explicit target.
                    intent.AddCategory(Intent.CategoryBrowsable);
                    intent.SetComponent(null);
                    intent.SetSelector(null);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                }

            }
            else if (urlDecode.Contains("^APPROOM"))
            {//오시는길 앱 false;
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    // ^APPROOM sends 15, the highest TYPE value used in this method.
                    Intent intent = new Intent(wActivity, typeof(IntroActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask)
                        .PutExtra("TYPE", 15);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^APPEDUAPPLY"))
            {//마몬곰 신청
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    // EduRequestActivity, BibleGuideActivity, GomGom2Activity and
                    // OnlineContributionActivity below all receive no extras. Each token maps to
                    // exactly one screen.
                    Intent intent = new Intent(wActivity, typeof(EduRequestActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^BIBLEGUIDE"))
            {//(로드맵)예수님과 함께하는 신앙
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(BibleGuideActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^GOMGOM2"))
            {//곰2
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(GomGom2Activity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^ONLINECONTRIBUTION"))
            {
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(wActivity, typeof(OnlineContributionActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^BROWSER"))
            {//외부브라우저
                // Same split rule as ^APPCAR: only the text between the second and third caret is
                // opened, and the branch does nothing if that text is missing or blank.
                string[] splitUrl = urlDecode.Split('^');
                if (splitUrl.Length > 2 && !string.IsNullOrWhiteSpace(splitUrl[2]))
                {
                    Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(splitUrl[2]));
                    intent.AddCategory(Intent.CategoryBrowsable);
                    intent.SetComponent(null);
                    intent.SetSelector(null);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                }
            }
            else if (urlDecode.Contains("^MIS"))
            {
                wActivity.RunOnUiThread(() =>
                {
                    wActivity.SupportFragmentManager.PopBackStackImmediate();
                    // The target is named with its full namespace because it sits in the Mis
                    // sub-namespace, which the using directives do not import.
                    Intent intent = new Intent(wActivity, typeof(Lanraria.Activitys.Mis.MisMainActivity))
                        .SetFlags(ActivityFlags.ClearTop)
                        .AddFlags(ActivityFlags.NewTask);
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    wActivity.Finish();
                });
            }
            else if (urlDecode.Contains("^YOUTUBE"))
            {//유튜브채널
                // Like the other fixed outside links, this runs directly on the callback thread,
                // leaves the back stack alone and does not finish the activity.
                Intent youtubeUrlIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(@"https://www.youtube.com/channel/UC0000000000000000000000"));
                wActivity.StartActivity(youtubeUrlIntent);
                wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
            }
            else if (urlDecode.Contains("^POPCASTS"))
            {//팟빵
                Intent popUrlIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(@"http://www.podbbang.com/ch/0"));
                wActivity.StartActivity(popUrlIntent);
                wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
            }
            else if (urlDecode.Contains("^BAPTISM"))
            {//세례교육
                // This branch stays inside the current activity. It drops OPACITY and everything
                // above it, pops one more entry, and then shows BaptismIndexFragment under the tag
                // BAPTISMINDEX. All of this runs directly, without RunOnUiThread.
                wActivity.SupportFragmentManager.PopBackStackImmediate("OPACITY", FragmentManager.PopBackStackInclusive);
                wActivity.SupportFragmentManager.PopBackStackImmediate();
                Android.OS.Bundle bundle = new Android.OS.Bundle();
                // Index 2 must exist and parse as an int. For example, x^BAPTISM^3 splits to [x,
                // BAPTISM, 3] and stores Idx 3. A missing segment throws IndexOutOfRangeException
                // and non-digit text throws FormatException; neither is caught here.
                bundle.PutInt("Idx", Convert.ToInt32(urlDecode.Split('^')[2]));
                BaseFragmentMove<BaptismIndexFragment>(wActivity, bundle, "BAPTISMINDEX");
            }
            else if (urlDecode.Contains("^REQUIRED"))
            {//예배필청
                //예배필청페이지는 로그인된 상태만 들어가느게 정상
                wActivity.SupportFragmentManager.PopBackStackImmediate();
                // Unlike most internal branches, this one and ^APPLYWORSHIP run the pop, the
                // launch and Finish directly instead of through RunOnUiThread.
                Intent intent = new Intent(wActivity, typeof(SermonPilcheongActivity))
                    .SetFlags(ActivityFlags.ClearTop)
                    .AddFlags(ActivityFlags.NewTask);
                wActivity.StartActivity(intent);
                wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                wActivity.Finish();
            }
            else if (urlDecode.Contains("^APPLYWORSHIP"))
            {//1부예배 헌금위원 신청
                wActivity.SupportFragmentManager.PopBackStackImmediate();
                // ApplyWorshipActivity is started without extras, in the same order as the branch
                // above: pop, start, fade, finish.
                Intent intent = new Intent(wActivity, typeof(ApplyWorshipActivity))
                    .SetFlags(ActivityFlags.ClearTop)
                    .AddFlags(ActivityFlags.NewTask);
                wActivity.StartActivity(intent);
                wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                wActivity.Finish();
            }
            // Reached from every branch, including an unmatched token and a skipped ^APPCAR or
            // ^BROWSER target. As a result, no URL from the menu page is ever loaded by the
            // WebView itself.
            return true;
        }
        /// <summary>
        /// Adds nothing beyond the base call, so finished-page handling stays with WebViewClient.
        /// </summary>
        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
        }
    }
}
