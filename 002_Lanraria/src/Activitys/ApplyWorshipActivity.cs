/*
 * Shows the worship application page from the server in a full-screen WebView and turns marker
 * links on that page into native fragments. OnCreate shows the progress bar, hides the WebView,
 * configures it and starts the load. The nested client's OnPageFinished later hides the bar and
 * shows the page. When the page asks to navigate, the client decodes the URL and, for an APPLY or
 * CANCEL marker, opens ApplyWorshipFragment with a Path to the matching write or cancel page.
 * SetActionBar wires the top bar: the left button opens the overlay and menu fragments, and the
 * right one replaces this activity with TotalSermonSearchActivity.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Webkit;

using System.Web;
using System.Diagnostics;
using Android.Widget;

using AndroidX.AppCompat.App;
using Lanraria.CommonCodes;
using Lanraria.Fragments;
using Android.Views;
using Android.Graphics;
using Android.Preferences;
using Android.Net;

namespace Lanraria.Activitys
{
    [Activity(Label = "한빛공동체", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/MyTheme.Base")]
    public class ApplyWorshipActivity : BaseActivity
    {
        /// <summary>
        /// Holds the same WebView as CommonWebView once OnCreate has run; before that it is null.
        /// </summary>
        WebView webView = null;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Totalwebview);

            // The bar stays visible and the WebView invisible until the client's OnPageFinished
            // runs, so a half-drawn page is never shown.
            ProgressBar gProgressBar = FindViewById<ProgressBar>(Resource.Id.progress_bar);
            gProgressBar.Activated = true;
            gProgressBar.Clickable = true;
            gProgressBar.Visibility = ViewStates.Visible;

            CommonWebView = FindViewById<WebView>(Resource.Id.totalwebview);
            webView = CommonWebView;

            webView.Visibility = ViewStates.Invisible;
            webView.SetFitsSystemWindows(true);

            // NoCache makes each load fetch the page from the server instead of reusing a stored
            // copy.
            webView.Settings.CacheMode = CacheModes.NoCache;

            webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
            // Hardware layers are used from KitKat up; older versions fall back to software
            // rendering.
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
            // The custom client both intercepts marker links and ends the loading state; without
            // it the WebView would stay invisible.
            webView.SetWebViewClient(new ApplyWorshipWebViewClient(this));
            webView.SetWebChromeClient(new WebChromeClient());
            webView.LoadUrl(Resources.GetString(Resource.String.coperation) + "/Office/ApplyWorship.aspx");

            NetworkInfo ninfo = Util.GetConnectionStatus(this);
            bool IsConnected = ninfo != null && ninfo.IsConnected;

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
            headerText.Text = "예배신청";

            // The menu opens only when no fragment tagged MENUFRAG exists, so a second tap while
            // it is open adds nothing; the OPACITY overlay is added before the menu, and both get
            // PAGETYPE MAIN.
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

            // Finishing after StartActivity removes this activity, so going back from the search
            // screen does not return here.
            RightBt.Click += (s, e) =>
            {
                RunOnUiThread(() =>
                {
                    Intent intent = new Intent(CommonAppCompat, typeof(TotalSermonSearchActivity));
                    StartActivity(intent);
                    OverridePendingTransition(Resource.Animation.FadeIn, Resource.Animation.FadeOut);
                    this.Finish();
                });
            };
        }

        /// <summary>
        /// Bridges page links to native screens; it keeps the activity so it can reach its
        /// resources, fragments and progress bar.
        /// </summary>
        public class ApplyWorshipWebViewClient : WebViewClient
        {
            AppCompatActivity wActivity = null;
            public ApplyWorshipWebViewClient(AppCompatActivity activity)
            {
                wActivity = activity;
            }

            /// <summary>
            /// Returning true at the end means the WebView never follows a link itself: marker
            /// links open a fragment and every other link is ignored. The URL is decoded first so
            /// an encoded caret still matches.
            /// </summary>
            [System.Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 " +
                "https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
            public override bool ShouldOverrideUrlLoading(WebView view, string urlEncode)
            {
                NetworkInfo ninfo = Util.GetConnectionStatus(wActivity);
                bool IsConnected = ninfo != null && ninfo.IsConnected;

                string url = HttpUtility.UrlDecode(urlEncode);
                // A link such as x^APPLY^123 splits into x, APPLY and 123, and 123 becomes the
                // params value; the split needs at least two carets, or reading element 2 throws.
                if (url.Contains("^APPLY"))
                {
                    // 선택된 예배정보를 프레그먼트에 전송한다.
                    string[] loadInfo = url.Split('^');

                    Bundle bundle = new Bundle();
                    bundle.PutString("Path", string.Format("{0}/Office/ApplyWorshipWrite.aspx?params={1}", wActivity.Resources.GetString(Resource.String.coperation), loadInfo[2]));

                    LayoutNavigation.BaseFragmentMove<ApplyWorshipFragment>(wActivity, bundle, "APPLYWORSHIP");
                }
                else if (url.Contains("^CANCEL"))
                {
                    // 선택된 예배신청 정보를 프레그먼트에 전송한다.
                    string[] loadInfo = url.Split('^');

                    Bundle bundle = new Bundle();
                    // Same parsing as the apply branch, but the fragment is pointed at the cancel
                    // page under the same APPLYWORSHIP tag.
                    bundle.PutString("Path", string.Format("{0}/Office/ApplyWorshipCancel.aspx?params={1}", wActivity.Resources.GetString(Resource.String.coperation), loadInfo[2]));

                    LayoutNavigation.BaseFragmentMove<ApplyWorshipFragment>(wActivity, bundle, "APPLYWORSHIP");
                }

                return true;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);

                // Runs after each finished load, including reloads, and hides the activity's
                // progress bar before revealing the view.
                ProgressBar gProgressBar = wActivity.FindViewById<ProgressBar>(Resource.Id.progress_bar);
                gProgressBar.Activated = false;
                gProgressBar.Clickable = true;
                gProgressBar.Visibility = ViewStates.Gone;
                view.Visibility = ViewStates.Visible;
            }
        }
    }
}
