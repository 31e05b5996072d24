/*
 * Plays a live stream page in a WebView. The URL comes from the Path argument,
 * YouTubeWebViewClient ends the loading state, and the bottom buttons and the header control
 * navigation. Unlike the news screen, both back handlers always assume an IntroActivity host and
 * resume it after popping the back stack. The header's search button is hidden, but a click on it
 * reloads the stream URL.
 */
using Android.Animation;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using AndroidX.Fragment.App;
using Java.IO;
using Lanraria.Activitys;
using Lanraria.CommonCodes;
using Android.Content;
using Android.Views;
using Android.Media;
using Xamarin.Essentials;
using Android.Net;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.AppCompat.View.Menu;
using AndroidX.DrawerLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Text;
using static Android.App.ActionBar;

namespace Lanraria.Fragments
{
    /// <summary>
    /// The host must be an IntroActivity, or the casts in both back handlers throw.
    /// </summary>
    public class OnAirYouTubeFragment : BaseFragment
    {

        /// <summary>
        /// Stream URL from the Path argument; it stays empty when the key is missing.
        /// </summary>
        string youtube = "";

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Bundle bundle = this.Arguments;
            youtube = bundle.GetString("Path", "");
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
        Bundle savedInstanceState)
        {

            base.OnCreateView(inflater, container, savedInstanceState);

            Bundle bundle = this.Arguments;
            // Read again from the same arguments, giving the same value OnCreate stored.
            youtube = bundle.GetString("Path", "");

            View view = inflater.Inflate(Resource.Layout.webViewFragment, container, false);
            view.SetBackgroundColor(Color.White);
            view.Clickable = true;
            ProgressBar loading = view.FindViewById<ProgressBar>(Resource.Id.progressBar1);
            loading.Activated = true;
            loading.Clickable = false;

            WebView CommonWebView = view.FindViewById<WebView>(Resource.Id.commonWebView);
            this.CommonWebView = CommonWebView;
            CommonWebView.SetFitsSystemWindows(true);
            CommonWebView.Settings.JavaScriptEnabled = true;
            CommonWebView.Settings.CacheMode = CacheModes.NoCache;
            CommonWebView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
            // Hardware layers on KitKat and later, software rendering below.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
                CommonWebView.SetLayerType(LayerType.Hardware, null);
            else
                CommonWebView.SetLayerType(LayerType.Software, null);

            // This chrome client receives only the activity; this screen has no MAIN flag.
            CommonWebView.SetWebChromeClient(new IntroWebChromeClient(CommonAppcompat));
            CommonWebView.Settings.LightTouchEnabled = true;
            CommonWebView.Settings.SetPluginState(WebSettings.PluginState.OnDemand);
            CommonWebView.Settings.SetSupportMultipleWindows(false);
            CommonWebView.Settings.UseWideViewPort = false;
            CommonWebView.Settings.LoadWithOverviewMode = true;
            CommonWebView.Settings.SetAppCacheEnabled(true);
            CommonWebView.Settings.DomStorageEnabled = true;
            CommonWebView.Settings.AllowContentAccess = true;
            CommonWebView.Settings.AllowFileAccess = true;
            CommonWebView.Settings.AllowFileAccessFromFileURLs = false;
            CommonWebView.Settings.AllowUniversalAccessFromFileURLs = false;
            CommonWebView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);

            ImageButton btnhome = view.FindViewById<ImageButton>(Resource.Id.HomeButton);
            ImageButton btnback = view.FindViewById<ImageButton>(Resource.Id.BackKeyButton);
            ImageButton btnmenu = view.FindViewById<ImageButton>(Resource.Id.MenuKeyButton);
            ImageButton btnscroll = view.FindViewById<ImageButton>(Resource.Id.TopScrollButton);

            // Home starts MainTitleActivity with the slide transition and finishes this activity.
            btnhome.Click += (sender, ev) =>
            {
                Intent intent;
                intent = new Intent(CommonAppcompat, typeof(MainTitleActivity));
                CommonAppcompat.StartActivity(intent);
                CommonAppcompat.OverridePendingTransition(Resource.Animation.anim_left_tochange_in, Resource.Animation.anim_left_tochange_out);
                CommonAppcompat.Finish();

            };

            // Removes this fragment, pops every back stack entry, then restores the intro action
            // bar and calls IntroActivityResume on the host.
            btnback.Click += (sender, ev) => {

                LayoutNavigation.BaseRemoveFragment(CommonAppcompat, this);
                CommonAppcompat.SupportFragmentManager.PopBackStackImmediate(null, (int)PopBackStackFlags.Inclusive);
                ((IntroActivity)CommonAppcompat).onAiractionBarset();
                ((IntroActivity)CommonAppcompat).IntroActivityResume();
            };

            // Adds the dimming overlay and the menu only when no MENUFRAG fragment exists; the
            // menu gets PAGETYPE NEWS, the same as the news screen.
            btnmenu.Click += (sender, ev) => {
                Activity.RunOnUiThread(() =>
               {
                   AndroidX.Fragment.App.Fragment frg = FragmentManager.FindFragmentByTag("MENUFRAG");
                   if (frg == null)
                   {
                       LayoutNavigation.BaseFragmentMove<OpacityFragment>(CommonAppcompat, "OPACITY");
                       Bundle args = new Bundle();
                       args.PutString("PAGETYPE", "NEWS");
                       LayoutNavigation.BaseFragmentMove<MenuFragment>(CommonAppcompat, args, "MENUFRAG");
                   }
               });
            };

            btnscroll.Click += (sender, ev) =>
            {
                // Scrolls back to the top over 500 ms; from ScrollY 800 the animated value runs
                // down to 0.
                ObjectAnimator an = ObjectAnimator.OfInt(CommonWebView, "scrollY", CommonWebView.ScrollY, 0);
                an.SetDuration(500);
                an.Start();
            };

            CommonWebView.LoadUrl(youtube);
            // The client only needs the root view, to hide the progress bar and show the WebView
            // once the page finishes.
            CommonWebView.SetWebViewClient(new YouTubeWebViewClient(view));

            return view;
        }

        /// <summary>
        /// Uses the shared header with a fixed live title and its search button hidden.
        /// </summary>
        public override void SetActionBar()
        {
            CommonAppcompat.SupportActionBar.SetDisplayShowCustomEnabled(true);
            CommonAppcompat.SupportActionBar.SetCustomView(Resource.Layout.header);
            CommonAppcompat.SupportActionBar.Elevation = 0;
            ImageButton btnback = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.backbtn);
            ImageButton btnsearch = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.searchbtn);
            btnsearch.Visibility = ViewStates.Gone;
            TextView headertext = CommonAppcompat.FindViewById<TextView>(Resource.Id.headertext);
            headertext.Text = "생방송";

            // Same sequence as the bottom back button.
            btnback.Click += (sender, ev) => {
                LayoutNavigation.BaseRemoveFragment(CommonAppcompat, this);
                CommonAppcompat.SupportFragmentManager.PopBackStackImmediate(null, (int)PopBackStackFlags.Inclusive);
                ((IntroActivity)CommonAppcompat).onAiractionBarset();
                ((IntroActivity)CommonAppcompat).IntroActivityResume();
            };
            btnsearch.Click += (sender, ev) => {
                CommonWebView.LoadUrl(youtube);
            };
        }
    }
    /// <summary>
    /// Does not override link loading, so navigation stays inside the WebView.
    /// </summary>
    public class YouTubeWebViewClient : WebViewClient
    {
        View wView = null;

        public YouTubeWebViewClient(View view)
        {
            wView = view;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);

            ProgressBar loading = wView.FindViewById<ProgressBar>(Resource.Id.progressBar1);
            loading.Activated = false;
            loading.Clickable = true;
            loading.Visibility = ViewStates.Gone;
            WebView CommonWebView = wView.FindViewById<WebView>(Resource.Id.commonWebView);
            CommonWebView.Visibility = ViewStates.Visible;
        }
    }

}
