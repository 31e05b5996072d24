/*
 * Shows the education application page in a full-screen WebView and turns marker links on it into
 * native actions. OnCreate configures the WebView like the other web activities, stores it in
 * CommonWebView and mwebView, and loads the page. EduRequestWebViewClient, declared at namespace
 * level, hides the progress bar when a page finishes and handles REQUEST, CANCEL, PDF and BAPTISM
 * links. SetActionBar builds the top bar, and this class overrides SetBottomMenuBar with home,
 * menu and scroll-to-top buttons. actionbarSet rebuilds the top bar and reloads the page, and
 * actionBarShow shows the bar again.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Webkit;

using System.Diagnostics;
using Android.Animation;

using AndroidX.AppCompat.App;
using System.Web;
using Android.Widget;
using Lanraria.CommonCodes;
using Lanraria.Fragments;
using Android.Views;
using Android.Graphics;
using Android.Preferences;
using Android.Net;

namespace Lanraria.Activitys
{
    [Activity(Label = "한빛공동체", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/MyTheme.Base")]
    public class EduRequestActivity : BaseActivity
    {
        /// <summary>
        /// Points at the same WebView as CommonWebView once OnCreate has run.
        /// </summary>
        public WebView mwebView;
        public Context mcontext;

        /// <summary>
        /// Both calls need OnCreate to have set the content view and CommonWebView first.
        /// </summary>
        public void actionbarSet()
        {
            SetActionBar();
            CommonWebView.Reload();
        }

        public void actionBarShow()
        {
            SupportActionBar.Show();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Totalwebview);

            ProgressBar gProgressBar = FindViewById<ProgressBar>(Resource.Id.progress_bar);
            gProgressBar.Activated = true;
            gProgressBar.Clickable = true;
            gProgressBar.Visibility = ViewStates.Visible;

            var webView = CommonWebView = FindViewById<WebView>(Resource.Id.totalwebview);

            webView.Visibility = ViewStates.Invisible;
            webView.SetFitsSystemWindows(true);
            // NoCache means every load, including the Reload in actionbarSet, goes back to the
            // server.
            webView.Settings.CacheMode = CacheModes.NoCache;

            webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat) webView.SetLayerType(LayerType.Hardware, null);
            else webView.SetLayerType(LayerType.Software, null);
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.SetPluginState(WebSettings.PluginState.OnDemand);
            webView.Settings.SetSupportMultipleWindows(false);
            webView.Settings.UseWideViewPort = false;
            webView.Settings.LoadWithOverviewMode = true;
            webView.Settings.SetAppCacheEnabled(true);
            webView.Settings.DomStorageEnabled = true;
            webView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);
            // Without this client the page links would not reach the fragments, and the WebView
            // would never become visible.
            webView.SetWebViewClient(new EduRequestWebViewClient(this));
            webView.SetWebChromeClient(new WebChromeClient());

            NetworkInfo ninfo = Util.GetConnectionStatus(this);
            bool IsConnected = ninfo != null && ninfo.IsConnected;

            mwebView = webView;
            webView.LoadUrl(Resources.GetString(Resource.String.coperation) + "/Office/Education.aspx");

            SetBottomMenuBar();

            BackPressClose();
        }

        public override void SetActionBar()
        {
            SupportActionBar.SetDisplayShowCustomEnabled(true);
            SupportActionBar.SetCustomView(Resource.Layout.ActionBarCustomView_LCAA);
            SupportActionBar.Elevation = 0f;

            // 상단바 버튼을 설정한다.
            ImageButton LeftBt = FindViewById<ImageButton>(Resource.Id.LCAALeft);
            ImageButton RightBt = FindViewById<ImageButton>(Resource.Id.LCAARight);
            TextView headerText = FindViewById<TextView>(Resource.Id.LCAATitle);
            headerText.Text = "교육신청";

            // The menu opens only when no MENUFRAG fragment exists; the OPACITY overlay goes
            // first, and both get PAGETYPE MAIN.
            LeftBt.Click += (s, e) =>
            {
                RunOnUiThread(() =>
                {
                    var Fragment = SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                    if (Fragment == null)
                    {
                        Bundle opaybundle = new Bundle();
                        opaybundle.PutString("PAGETYPE", "MAIN");

                        LayoutNavigation.BaseFragmentMove<OpacityFragment>(this, opaybundle, "OPACITY");

                        Bundle menubundle = new Bundle();
                        menubundle.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<MenuFragment>(this, menubundle, "MENUFRAG");
                    }
                });
            };

            // Finishes after starting the search screen, so pressing back does not return here.
            RightBt.Click += (s, e) =>
            {
                CommonAppCompat.RunOnUiThread(() =>
                {
                    Intent intent = new Intent(this, typeof(TotalSermonSearchActivity));

                    StartActivity(intent);
                    OverridePendingTransition(Resource.Animation.FadeIn, Resource.Animation.FadeOut);
                    this.Finish();
                });
            };

        }

        /// <summary>
        /// Overrides the base bottom bar. OnCreate calls it after CommonWebView is set, and the
        /// top-mover button reads that field when clicked.
        /// </summary>
        public override void SetBottomMenuBar()
        {

            // 이벤트 처리 컨트롤 세팅
            ImageButton LeftMenu = FindViewById<ImageButton>(Resource.Id.newlifebotmentLeftMenu);
            ImageButton CenterMenu = FindViewById<ImageButton>(Resource.Id.newlifebotmentCenterMenu);
            ImageButton RightMenu = FindViewById<ImageButton>(Resource.Id.newlifebotmentRightMenu);
            ImageButton TopMover = FindViewById<ImageButton>(Resource.Id.newlifebotmentTopMoveBtn);

            // 좌측메뉴
            LeftMenu.Click += (o, e) =>
            {
                // The left and centre buttons do the same thing: open MainTitleActivity with a
                // fade and finish this activity.
                Intent mainIntent = new Intent(this, typeof(MainTitleActivity));
                StartActivity(mainIntent);
                OverridePendingTransition(Resource.Animation.FadeIn, Resource.Animation.FadeOut);
                Finish();
            };

            // 센터메뉴
            CenterMenu.Click += (o, e) =>
            {
                Intent mainIntent = new Intent(this, typeof(MainTitleActivity));
                StartActivity(mainIntent);
                OverridePendingTransition(Resource.Animation.FadeIn, Resource.Animation.FadeOut);
                Finish();
            };

            // 우측메뉴
            RightMenu.Click += (s, e) =>
            {
                // Unlike the top bar, this path adds the overlay without a bundle and gives the
                // menu PAGETYPE NEWS; it also runs directly in the click handler rather than
                // through RunOnUiThread.
                var Fragment = SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                if (Fragment == null)
                {
                    // 셋팅 화면 덮개 프레그먼트를 띄우고
                    LayoutNavigation.BaseFragmentMove<OpacityFragment>(this, "OPACITY");

                    // 네비게이션 프레그먼트를 띄운다.
                    Bundle menubundle = new Bundle();
                    menubundle.PutString("PAGETYPE", "NEWS");
                    LayoutNavigation.BaseFragmentMove<MenuFragment>(this, menubundle, "MENUFRAG");
                }
            };

            // Animates the WebView's scrollY from its current value to 0 over 500 ms; from a
            // scroll of 1200, the view glides back to the top rather than jumping.
            TopMover.Click += (s, e) =>
            {
                ObjectAnimator anim = ObjectAnimator.OfInt(CommonWebView, "scrollY", CommonWebView.ScrollY, 0);
                anim.SetDuration(500);
                anim.Start();
            };
        }
    }

    // 웹뷰클라이언트 메소드
    public class EduRequestWebViewClient : WebViewClient
    {
        /// <summary>
        /// Keeps the activity so the handlers can reach its resources, fragments, package manager
        /// and views.
        /// </summary>
        AppCompatActivity wActivity = null;
        public EduRequestWebViewClient(AppCompatActivity activity)
        {
            wActivity = activity;
        }

        /// <summary>
        /// Returns true in every case, so the WebView never navigates on its own and links without
        /// a marker are dropped. The decoded URL is split on carets up front, and element 2 is the
        /// value each branch uses.
        /// </summary>
        [System.Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 " +
            "https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
        public override bool ShouldOverrideUrlLoading(WebView view, string urlEncode)
        {
            NetworkInfo ninfo = Util.GetConnectionStatus(wActivity);
            bool IsConnected = ninfo != null && ninfo.IsConnected;

            string url = HttpUtility.UrlDecode(urlEncode);
            string[] loadInfo = url.Split('^');
            //(신청하기 버튼 > OnClick : loadPage('합계,신청번호','REQUEST' -> 값공백시 '1','')
            //(신청취소 버튼 > OnClick : loadPage('합계,신청번호','CANCEL' -> 값공백시 '1','','right')
            //(추가교육 보기 시 PDF 파일 > OnClick : loadPage('합계,신청번호','PDF','PDF파일 경로','PDF파일 BoardNo')

            if (url.Contains("^REQUEST"))
            {
                // For a link like x^REQUEST^15 the parts are x, REQUEST and 15, so the fragment
                // gets Idx 15 and T request; a value that is not a whole number makes
                // Convert.ToInt32 throw a FormatException.
                Bundle bundle = new Bundle();
                bundle.PutInt("Idx", Convert.ToInt32(loadInfo[2]));
                bundle.PutString("T", "request");

                LayoutNavigation.BaseFragmentMove<EduRequestFragment>(wActivity, bundle, "EDUREQUEST");
            }
            else if (url.Contains("^CANCEL"))
            {
                // Same Idx parsing as the request branch, with T set to cancel, for the same
                // fragment tag.
                Bundle bundle = new Bundle();
                bundle.PutInt("Idx", Convert.ToInt32(loadInfo[2]));
                bundle.PutString("T", "cancel");

                LayoutNavigation.BaseFragmentMove<EduRequestFragment>(wActivity, bundle, "EDUREQUEST");
            }
            else if (url.Contains("^PDF"))
            {
                // Here element 2 is the PDF address, handed to an external viewer with the
                // application/pdf type.
                Intent pdfIntent = new Intent(Intent.ActionView);
                pdfIntent.SetDataAndType(Android.Net.Uri.Parse(loadInfo[2]), "application/pdf");
                pdfIntent.SetFlags(ActivityFlags.ClearTop);
                // When no installed activity can open a PDF, a toast is shown and the method
                // returns before StartActivity, which would otherwise throw for lack of a handler.
                if (wActivity.PackageManager.QueryIntentActivities(pdfIntent, PackageInfoFlags.Activities).Count == 0)
                {
                    Toast.MakeText(wActivity, "pdf파일을 실행 할 앱이 없습니다.", ToastLength.Short).Show();
                    return true;
                }
                wActivity.StartActivity(pdfIntent);
                wActivity.OverridePendingTransition(Resource.Animation.anim_slide_in, Resource.Animation.anim_slide_out);
            }
            else if (url.Contains("^BAPTISM"))
            {
                // Only Idx is passed here, with no T value, and the baptism fragment opens under
                // its own tag.
                Bundle bundle = new Bundle();
                bundle.PutInt("Idx", Convert.ToInt32(loadInfo[2]));

                LayoutNavigation.BaseFragmentMove<BaptismIndexFragment>(wActivity, bundle, "BAPTISMINDEX");
            }

            return true;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);

            // Runs after every finished load, including the reload from actionbarSet, so the bar
            // is hidden again each time.
            ProgressBar gProgressBar = wActivity.FindViewById<ProgressBar>(Resource.Id.progress_bar);
            gProgressBar.Activated = false;
            gProgressBar.Clickable = true;
            gProgressBar.Visibility = ViewStates.Gone;
            // The view is looked up by id on the activity rather than taken from the view
            // argument; both refer to the totalwebview WebView this client is attached to.
            WebView gCommonWebView = wActivity.FindViewById<WebView>(Resource.Id.totalwebview);
            gCommonWebView.Visibility = ViewStates.Visible;

        }
    }
}
