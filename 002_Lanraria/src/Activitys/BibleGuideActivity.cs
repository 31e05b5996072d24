/*
 * Shows the Bible guide page in a full-screen WebView and maps three marker links on it to one
 * native list fragment. OnCreate shows the progress bar, hides and configures the WebView, starts
 * the load and attaches the nested client. That client's OnPageFinished hides the bar and reveals
 * the page. The client picks an index from the marker (THEMATIC 0, SITUATION 1, YEARLY 2) and
 * passes it as a string to BibleGuideListFragment under the BIBLEGUIDE tag. SetActionBar builds
 * the top bar with the same menu and search buttons as the other web activities.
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
using Lanraria.CommonCodes;
using Android.Widget;
using Lanraria.Fragments;
using Android.Views;
using Android.Graphics;
using Android.Preferences;
using Android.Net;
using Android.Runtime;

namespace Lanraria.Activitys
{
    [Activity(Label = "한빛공동체", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/MyTheme.Base")]
    public class BibleGuideActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Totalwebview);

            ProgressBar gProgressBar = FindViewById<ProgressBar>(Resource.Id.progress_bar);
            gProgressBar.Activated = true;
            gProgressBar.Clickable = true;
            gProgressBar.Visibility = ViewStates.Visible;

            // The same WebView is kept in the local variable and in CommonWebView, so the load
            // below can go through either.
            var webView = CommonWebView = FindViewById<WebView>(Resource.Id.totalwebview);

            webView.Visibility = ViewStates.Invisible;
            webView.SetFitsSystemWindows(true);

            // Settings match the other web activities: no cache, JavaScript and DOM storage on,
            // and a single-column layout.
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

            // The load starts before the client is attached; both steps run in OnCreate on the UI
            // thread, and the page callbacks arrive after OnCreate returns, so the client still
            // receives them.
            CommonWebView.LoadUrl(Resources.GetString(Resource.String.coperation) + "/Sermon/BibleGuide.aspx");

            webView.SetWebViewClient(new BibleWebViewClient(this));
            webView.SetWebChromeClient(new WebChromeClient());

            NetworkInfo ninfo = Util.GetConnectionStatus(this);
            bool IsConnected = ninfo != null && ninfo.IsConnected;

            SetBottomMenuBar();

            BackPressClose();
        }

        /// <summary>
        /// Turns page links into native navigation; it keeps the activity so it can reach its
        /// fragments and progress bar.
        /// </summary>
        public class BibleWebViewClient : WebViewClient
        {
            AppCompatActivity wActivity = null;
            public BibleWebViewClient(AppCompatActivity activity)
            {
                wActivity = activity;
            }

            /// <summary>
            /// Every link is consumed by returning true, so only the three markers do anything and
            /// other links leave the page as it is. The decoded URL is only searched for a marker,
            /// not split, so a link like x^YEARLY opens the list with index 2.
            /// </summary>
            [System.Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 " +
                "https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
            public override bool ShouldOverrideUrlLoading(WebView view, string urlEncode)
            {
                NetworkInfo ninfo = Util.GetConnectionStatus(wActivity);
                bool IsConnected = ninfo != null && ninfo.IsConnected;

                string url = HttpUtility.UrlDecode(urlEncode);
                // The checks run in order, so a URL holding more than one marker takes the first
                // branch that matches.
                if (url.Contains("^THEMATIC"))
                {
                    Bundle bundle = new Bundle();
                    bundle.PutString("index", "0");

                    LayoutNavigation.BaseFragmentMove<BibleGuideListFragment>(wActivity, bundle, "BIBLEGUIDE");
                }
                else if (url.Contains("^SITUATION"))
                {
                    Bundle bundle = new Bundle();
                    bundle.PutString("index", "1");
                    LayoutNavigation.BaseFragmentMove<BibleGuideListFragment>(wActivity, bundle, "BIBLEGUIDE");
                }
                else if (url.Contains("^YEARLY"))
                {
                    Bundle bundle = new Bundle();
                    bundle.PutString("index", "2");
                    LayoutNavigation.BaseFragmentMove<BibleGuideListFragment>(wActivity, bundle, "BIBLEGUIDE");
                }

                return true;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);

                // Each finished load, not just the first, hides the progress bar and shows the
                // view.
                ProgressBar gProgressBar = wActivity.FindViewById<ProgressBar>(Resource.Id.progress_bar);
                gProgressBar.Activated = false;
                gProgressBar.Clickable = true;
                gProgressBar.Visibility = ViewStates.Gone;
                view.Visibility = ViewStates.Visible;
            }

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
            headerText.Text = "말씀가이드";

            // Opens the OPACITY overlay and then the menu, both with PAGETYPE MAIN, and only when
            // no MENUFRAG fragment exists.
            LeftBt.Click += (s, e) =>
            {
                CommonAppCompat.RunOnUiThread(() =>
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

            // Starts the sermon search screen with a fade and finishes this activity, so pressing
            // back does not return to it.
            RightBt.Click += (s, e) =>
            {
                RunOnUiThread(() =>
                {
                    Intent intent = new Intent(this, typeof(TotalSermonSearchActivity));
                    StartActivity(intent);
                    OverridePendingTransition(Resource.Animation.FadeIn, Resource.Animation.FadeOut);
                    this.Finish();
                });
            };
        }
    }
}
