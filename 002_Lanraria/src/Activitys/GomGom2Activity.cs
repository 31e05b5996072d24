/*
 * Hosts a portrait WebView that shows the remote meditation index page and turns taps on its
 * entries into an in-app fragment. OnCreate shows the progress bar, hides the WebView, configures
 * it and loads the page. GomGom2WebViewClient later hides the bar and reveals the WebView when
 * loading ends, so these two steps must stay paired. The client also intercepts navigation: only
 * URLs containing GomgomView lead anywhere, by building a detail-page address and handing it to
 * GomGom2Fragment. The custom action bar opens a menu overlay or replaces this activity with the
 * search activity.
 */
using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Widget;  
using System;
using System.Web;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Lanraria.CommonCodes;
using Lanraria.Fragments;
using Android.Views;

namespace Lanraria.Activitys
{
/// <summary>
/// Orientation and screen-size changes are declared as handled, so rotation does not recreate the
/// activity and the loaded page survives.
/// </summary>
[Activity(Label = "새벽공동체",
          Theme = "@style/MyTheme.Base",
          ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize,
          ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]

public class GomGom2Activity : BaseActivity
{     
    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        SetContentView(Lanraria.Resource.Layout.baseLayout_1);

        #region 변수 선언

        var progressBar = FindViewById<ProgressBar>(Lanraria.Resource.Id.mProgressBar);
        progressBar.Activated = true;
        progressBar.Clickable = true;
        progressBar.Visibility = ViewStates.Visible;

        // The WebView is also kept in CommonWebView, the same field IntroActivity's scroll-to-top
        // handler animates.
        var webView = CommonWebView = FindViewById<WebView>(Lanraria.Resource.Id.CommonWebView);
        // Stays invisible until OnPageFinished makes it visible, so only the progress bar shows
        // while the page loads.
        webView.Visibility = ViewStates.Invisible;
        webView.SetFitsSystemWindows(true);
        webView.Settings.CacheMode = CacheModes.NoCache;
        webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);

        // Uses hardware layers from KitKat (API 19) up; older devices fall back to software
        // rendering.
        if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            { webView.SetLayerType(LayerType.Hardware, null); }
        else
            { webView.SetLayerType(LayerType.Software, null); }

        webView.Settings.JavaScriptEnabled = true;
        webView.Settings.SetPluginState(WebSettings.PluginState.OnDemand);
        webView.Settings.SetSupportMultipleWindows(false);
        webView.Settings.UseWideViewPort = false;
        webView.Settings.LoadWithOverviewMode = true;
        webView.Settings.SetAppCacheEnabled(true);
        webView.Settings.DomStorageEnabled = true;
        webView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn); 
        webView.SetWebViewClient(new GomGom2WebViewClient(this));
        webView.SetWebChromeClient(new WebChromeClient());
        #endregion

        // The index URL is the CommonURL string resource plus a fixed path, so the host is
        // configured in one place.
        webView.LoadUrl(Resources.GetString(Lanraria.Resource.String.CommonURL) + "/Meditation/GomgomIndex.aspx");

        var networkInfo = Util.GetConnectionStatus(this);
        var isOnline = networkInfo != null && networkInfo.IsConnected;

        SetBottomMenuBar();
        BackPressClose();

    }
     
    public override void SetActionBar()
    {
        SupportActionBar.SetDisplayShowCustomEnabled(true);
        SupportActionBar.SetCustomView(Lanraria.Resource.Layout.actionbar_1);
        SupportActionBar.Elevation = 0;

        var ActionBar_Back = FindViewById<ImageButton>(Lanraria.Resource.Id.actionbar_back);
        var ActionBar_Option = FindViewById<ImageButton>(Lanraria.Resource.Id.actionbar_option);
        var ActionBar_Title = FindViewById<TextView>(Lanraria.Resource.Id.actionbar_Title);

        ActionBar_Title.Text  = "곰곰이 생각";

        // Opens the menu only when no fragment tagged MENUFRAG exists, so repeated taps do not
        // stack menus. The OPACITY overlay is added first and the menu second, both with PAGETYPE
        // MAIN.
        ActionBar_Back.Click += (s, e) =>
        {
            RunOnUiThread(() =>
            {
                var menuFragment = SupportFragmentManager.FindFragmentByTag("MENUFRAG");

                if (menuFragment == null)
                {
                    Bundle opacityBundle = new Bundle();
                    opacityBundle.PutString("PAGETYPE", "MAIN");
                    LayoutNavigation.BaseFragmentMove<OpacityFragment>(this, opacityBundle, "OPACITY");

                    Bundle bundle = new Bundle();
                    bundle.PutString("PAGETYPE", "MAIN");
                    LayoutNavigation.BaseFragmentMove<MenuFragment>(this, bundle, "MENUFRAG");

                }
            });
        };

        // Starts TotalSermonSearchActivity with a fade and finishes this activity, so going back
        // from the search does not return here.
        ActionBar_Option.Click += (s, e) =>
        {
            RunOnUiThread(() =>
            {
                var intent = new Android.Content.Intent(CommonAppCompat, typeof(TotalSermonSearchActivity));
                this.StartActivity(intent);
                this.OverridePendingTransition(Lanraria.Resource.Animation.abc_fade_in, Lanraria.Resource.Animation.abc_fade_out);
                this.Finish();
            });
        };
    }

    /// <summary>
    /// Holds the owning activity so it can read resources, check connectivity, find the progress
    /// bar and host fragment transitions.
    /// </summary>
    public class GomGom2WebViewClient : WebViewClient
    {
        AppCompatActivity wActivity;

        public GomGom2WebViewClient(AppCompatActivity activity)
        {
            wActivity = activity;
        }

        [Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
        public override bool ShouldOverrideUrlLoading(WebView view, string urlEncode)
        {
            var networkInfo = Util.GetConnectionStatus(wActivity);
            var isOnline = networkInfo != null && networkInfo.IsConnected;

            var url = HttpUtility.UrlDecode(urlEncode);

            // A matching URL must have at least three '^'-separated segments, or splitUrl[2]
            // throws. Segments 1 and 2 become idx and number; for example, "...GomgomView^57^3"
            // gives idx=57&number=3.
            if (url.Contains("GomgomView"))
            {
                var splitUrl = url.Split('^');

                Bundle bundle = new Bundle();
                bundle.PutString("Path", string.Format("{0}/Meditation/GomgomView.aspx?idx={1}&number={2}", wActivity.Resources.GetString(Lanraria.Resource.String.CommonURL), splitUrl[1], splitUrl[2]));
                LayoutNavigation.BaseFragmentMove<GomGom2Fragment>(wActivity, bundle, "GOMGOM2");
            }
            // Returning true for every URL stops the WebView from navigating by itself, so links
            // that do not match are simply ignored.
            return true;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);

            // Undoes the loading state set in OnCreate by removing the bar from the layout and
            // showing the page. This runs after every finished load, not only the first.
            var progressBar = wActivity.FindViewById<ProgressBar>(Lanraria.Resource.Id.mProgressBar);

            progressBar.Activated = false;
            progressBar.Clickable = true;
            progressBar.Visibility = ViewStates.Gone;
            view.Visibility = ViewStates.Visible;

        }


    }


}
}
