/*
 * Shows a sermon search page in a WebView built from the "dns" string resource plus a fixed path,
 * with a spinner covering it until the page finishes loading. TotalSermonSearchWebViewClient
 * intercepts every navigation. URLs for the results page are decoded and handed to
 * TotalSearchResultActivity through the "URL" extra, and that activity replaces this one. All
 * other navigations are swallowed. Back closes the menu overlay or returns to MainTitleActivity,
 * and a bottom bar offers home, notification, menu and scroll-to-top buttons.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Webkit;
using Android.Net;
using Android.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Graphics;
using static AndroidX.ViewPager.Widget.ViewPager;
using Android.Runtime;
using AndroidX.ViewPager.Widget;
using com.refractored;
using AndroidX.Fragment.App;
using Lanraria.Fragments;
using Android.Content.Res;
using Android.Animation;
using Android.Graphics.Drawables;
using Xamarin.Essentials;
using static Android.Provider.Settings;
using System.Text;
using AndroidX.AppCompat.App;
using Lanraria.CommonCodes;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Lanraria.Activitys
{
    [Activity(Label = "Demo App", Theme = "@style/MyTheme.Base", Icon = "@drawable/icon", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class TotalSermonSearchActivity : BaseActivity
    {
        public void actionBarShow()
        {
            SupportActionBar.Show();
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.TotalSermonSearch);

            // The spinner stays visible until OnPageFinished hides it.
            ProgressBar progressBar = FindViewById<ProgressBar>(Resource.Id.SermonprogressBar);
            progressBar.Activated = true;
            progressBar.Clickable = true;
            progressBar.Visibility = ViewStates.Visible;


            // Stored in the shared CommonWebView field so the scroll-to-top button can animate it
            // later.
            var webView = CommonWebView = this.FindViewById<WebView>(Resource.Id.totalsermonsearchwebview);
            // Invisible keeps the WebView laid out but unseen until OnPageFinished reveals it.
            webView.Visibility = ViewStates.Invisible;
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.DomStorageEnabled = true;
            webView.Settings.CacheMode = Android.Webkit.CacheModes.NoCache;
            webView.Settings.SetRenderPriority(Android.Webkit.WebSettings.RenderPriority.High);
            // Uses a hardware layer on KitKat and later, and a software layer on older versions.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
                webView.SetLayerType(Android.Views.LayerType.Hardware, null);
            else
                webView.SetLayerType(Android.Views.LayerType.Software, null);
            webView.Settings.SetSupportZoom(false);//확대X
            webView.Settings.UseWideViewPort = false;
            webView.Settings.SetSupportMultipleWindows(false);
            webView.Settings.LoadWithOverviewMode = true;
            webView.Settings.SetAppCacheEnabled(true);
            webView.Settings.SetPluginState(Android.Webkit.WebSettings.PluginState.On);
            webView.Settings.SetLayoutAlgorithm(Android.Webkit.WebSettings.LayoutAlgorithm.SingleColumn);
            // The client keeps this activity so it can start the results screen, finish this one
            // and reach its views.
            webView.SetWebViewClient(new TotalSermonSearchWebViewClient(this));
            webView.SetWebChromeClient(new WebChromeClient());
            // The address is the "dns" string resource followed by the search page path.
            webView.LoadUrl(this.Resources.GetString(Resource.String.dns) + "/Sermon/SermonTotal.aspx");

            SetBottomMenuBar();
            BackPressClose();
        }
        /// <summary>
        /// Closes the menu overlay if it is open; otherwise returns to MainTitleActivity as a new
        /// task without animation and finishes.
        /// </summary>
        public override void OnBackPressed()
        {
            Fragment opacity = SupportFragmentManager.FindFragmentByTag("OPACITY");
            if (opacity != null)
            {
                LayoutNavigation.BaseRemoveFragment(this, opacity);
                Fragment menu = SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                LayoutNavigation.BaseRemoveFragment(this, menu);
                SupportFragmentManager.PopBackStackImmediate("OPACITY", (int)PopBackStackFlags.Inclusive);
                SupportFragmentManager.PopBackStackImmediate("MENUFRAG", (int)PopBackStackFlags.Inclusive);
            }
            else
            {
                SupportFragmentManager.PopBackStackImmediate();
                Intent newIntent = new Intent(this, typeof(MainTitleActivity));
                newIntent.SetFlags(ActivityFlags.NoAnimation);
                newIntent.AddFlags(ActivityFlags.NewTask);
                this.StartActivity(newIntent);
                OverridePendingTransition(Resource.Animation.hold, Resource.Animation.anim_in);
                Finish();
            }
        }
        /// <summary>
        /// Installs the text-view action bar. Its search button starts a new instance of this same
        /// activity and finishes the current one, so the search page loads again from scratch.
        /// </summary>
        public override void SetActionBar()
        {
            SupportActionBar.SetDisplayShowCustomEnabled(true);
            SupportActionBar.SetCustomView(Resource.Layout.MainActionBarTextView);
            SupportActionBar.Elevation = 0;

            var menubutton = FindViewById<ImageButton>(Resource.Id.Menubutton);
            var optionbutton = FindViewById<ImageButton>(Resource.Id.Searchbutton);
            menubutton.Click += delegate
            {
                RunOnUiThread(() =>
                {
                    Fragment menu = SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                    if (menu == null)
                    {
                        var bundleopa = new Bundle();
                        bundleopa.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<OpacityFragment>(this, bundleopa, "OPACITY");
                        var bundle = new Bundle();
                        bundle.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<MenuFragment>(this, bundle, "MENUFRAG");
                    }
                });
            };
            optionbutton.Click += delegate
            {
                RunOnUiThread(() =>
                {
                    var newIntent = new Intent(this, typeof(TotalSermonSearchActivity));
                    StartActivity(newIntent);
                    OverridePendingTransition(Resource.Animation.hold, Resource.Animation.anim_in);
                    Finish();
                });
            };
        }
        /// <summary>
        /// Wires the four bottom bar buttons; home and notification both open MainTitleActivity and
        /// finish this activity.
        /// </summary>
        public override void SetBottomMenuBar()
        {
            var homebutton = FindViewById<ImageButton>(Resource.Id.Bottombutton);
            var notibutton = FindViewById<ImageButton>(Resource.Id.Bottombutton1);
            var menubutton = FindViewById<ImageButton>(Resource.Id.Bottombutton2);
            var topbutton = FindViewById<ImageButton>(Resource.Id.Bottombutton3);

            homebutton.Click += delegate
            {
                var newIntent = new Intent(this, typeof(MainTitleActivity));
                StartActivity(newIntent);
                OverridePendingTransition(Resource.Animation.hold, Resource.Animation.anim_in);
                Finish();
            };

            notibutton.Click += delegate
            {
                var newIntent = new Intent(this, typeof(MainTitleActivity));
                StartActivity(newIntent);
                OverridePendingTransition(Resource.Animation.hold, Resource.Animation.anim_in);
                Finish();
            };

            menubutton.Click += delegate
            {
                Fragment menu = SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                if (menu == null)
                {
                    // Unlike the action bar, this path adds the overlay without a bundle and gives
                    // the menu PAGETYPE "SEARCH" instead of "MAIN".
                    LayoutNavigation.BaseFragmentMove<OpacityFragment>(this, "OPACITY");
                    var bundle = new Bundle();
                    bundle.PutString("PAGETYPE", "SEARCH");
                    LayoutNavigation.BaseFragmentMove<MenuFragment>(this, bundle, "MENUFRAG");
                }
            };

            topbutton.Click += delegate
            {
                // Animates the WebView's scrollY property from its current offset down to 0 over
                // 500 ms.
                var anim = ObjectAnimator.OfInt(CommonWebView, "scrollY", CommonWebView.ScrollY, 0);
                anim.SetDuration(500);
                anim.Start();
            };
        }
    }
    /// <summary>
    /// Navigation handler for the search WebView, bound to the activity that owns it.
    /// </summary>
    public class TotalSermonSearchWebViewClient : WebViewClient
    {
        private AppCompatActivity wAppCompatActivity;
        public TotalSermonSearchWebViewClient(AppCompatActivity appcompatActivity)
        {
            wAppCompatActivity = appcompatActivity;
        }
        [Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            // The URL is decoded before matching, so encoded forms of the result page name still
            // match, and the decoded form is the one passed on.
            var decodeUrl = System.Web.HttpUtility.UrlDecode(url);
            if (decodeUrl.Contains("SermonTotalResult.aspx"))
            {
                // Starts the results activity with the decoded URL as "URL" and closes the search
                // screen.
                wAppCompatActivity.RunOnUiThread(() => 
                {
                    var intent = new Intent(wAppCompatActivity, typeof(TotalSearchResultActivity));
                    intent.PutExtra("URL", decodeUrl);
                    wAppCompatActivity.StartActivity(intent);
                    wAppCompatActivity.Finish();
                }); 
                // Returning true stops the WebView from loading the URL itself.
                return true;
            }
            else
            {
                // Other URLs also return true, so the WebView never leaves the search page by
                // following them.
                return true;
            }
        }
        /// <summary>
        /// Runs on each finished page load: hides the spinner and reveals the WebView that OnCreate
        /// left invisible.
        /// </summary>
        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            ProgressBar progressBar = wAppCompatActivity.FindViewById<ProgressBar>(Resource.Id.SermonprogressBar);
            progressBar.Activated = false;
            progressBar.Clickable = true;
            progressBar.Visibility = ViewStates.Gone;
            var webview = wAppCompatActivity.FindViewById<WebView>(Resource.Id.totalsermonsearchwebview);
            webview.Visibility = ViewStates.Visible;
        }
    }
}
