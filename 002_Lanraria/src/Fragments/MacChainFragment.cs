/*
 * Shows one MacChain page in a WebView, built from the Month, Day and Num arguments, and wires the
 * fragment's four buttons and the action bar. The "TYPE" argument is kept in viewTYPE. When the
 * fragment closes, viewTYPE decides whether IntroActivity or MainTitleActivity restores its action
 * bar. MacChainWebViewClient hides the progress bar once a page has loaded.
 * MacChainWebChromeClient shows page alerts as native warning dialogs.
 */
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Webkit;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;

using Lanraria.Activitys;
using Lanraria.CommonCodes;

using System;

using AlertDialog = Android.App.AlertDialog;

namespace Lanraria.Fragments
{
    public class MacChainFragment : BaseFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.macchain, container, false);
            view.SetBackgroundColor(Color.White);
            // A clickable root takes taps, so they don't reach the views beneath this fragment.
            view.Clickable = true;         //이벤트 차단

            // Without Arguments these stay empty and the query string is sent with empty Month,
            // Day and MacNum values.
            var month = string.Empty;
            var day = string.Empty;
            var num = string.Empty;
            Bundle bundle = Arguments;
            if (bundle != null)
            {
                month = bundle.GetString("Month");
                day = bundle.GetString("Day");
                num = bundle.GetString("Num");
                viewTYPE = bundle.GetString("TYPE");
            }

            ProgressBar progressBar = view.FindViewById<ProgressBar>(Resource.Id.ProgressBar);
            progressBar.Activated = true;
            // The progress bar is shown at the start. MacChainWebViewClient.OnPageFinished hides
            // it.
            progressBar.Clickable = true;
            progressBar.Visibility = ViewStates.Visible;

            WebView webView = view.FindViewById<WebView>(Resource.Id.webViewMacChain);
            CommonWebView = webView;

            webView.SetFitsSystemWindows(true);
            webView.Settings.CacheMode = CacheModes.CacheElseNetwork;
            webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                webView.SetLayerType(LayerType.Hardware, null);
            }
            else
            {
                webView.SetLayerType(LayerType.Software, null);
            }
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.SetPluginState(WebSettings.PluginState.OnDemand);
            webView.Settings.SetSupportMultipleWindows(false);
            webView.Settings.UseWideViewPort = false;
            webView.Settings.LoadWithOverviewMode = true;
            webView.Settings.SetAppCacheEnabled(true);

            webView.Settings.DomStorageEnabled = true;
            webView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);

            ImageButton btnMenu = view.FindViewById<ImageButton>(Resource.Id.btnMenu);
            ImageButton btnTune = view.FindViewById<ImageButton>(Resource.Id.btnTune);
            ImageButton btnMode = view.FindViewById<ImageButton>(Resource.Id.btnMode);
            ImageButton btnTop = view.FindViewById<ImageButton>(Resource.Id.btnTop);

            btnMenu.Click += delegate (object q, EventArgs w)      //포괄대리 위임
            {

                // Replaces the host with MainTitleActivity and finishes the host.
                Intent it = new Intent(CommonAppcompat, typeof(MainTitleActivity));
                CommonAppcompat.StartActivity(it);
                CommonAppcompat.OverridePendingTransition(Resource.Animation.activity_open_right, Resource.Animation.activity_close_left);
                CommonAppcompat.Finish();
            };

            btnTune.Click += delegate (object e, EventArgs r)      //포괄대리 위임
            {
                // Removes this fragment with a slide-out animation, then clears the whole back
                // stack with a null name and the Inclusive flag.
                var ft = CommonAppcompat.SupportFragmentManager.BeginTransaction();
                ft.SetCustomAnimations(Resource.Animation.activity_open_left, Resource.Animation.activity_close_right);
                ft.Remove(this);
                ft.Commit();
                CommonAppcompat.SupportFragmentManager.PopBackStackImmediate(null, (int)Android.App.PopBackStackFlags.Inclusive);


                // Only "INTRO" and "MAIN" restore an action bar, and each casts the host to that
                // activity type. Any other viewTYPE leaves the bar as it is.
                if (viewTYPE == "INTRO")
                    ((IntroActivity)CommonAppcompat).actionbarSet();
                else if(viewTYPE == "MAIN")
                    ((MainTitleActivity)CommonAppcompat).actionbarSet();
            };

            btnMode.Click += delegate (object a, EventArgs s)
            {
                // The menu opens only if no "MENUFRAG" fragment exists. The "OPACITY" overlay goes
                // in first, so the menu added after it sits above it. The menu is always given the
                // "INTRO" page type.
                var fragment = FragmentManager.FindFragmentByTag("MENUFRAG");
                if (fragment == null)
                {
                    LayoutNavigation.BaseFragmentMove<OpacityFragment>(CommonAppcompat, "OPACITY");
                    Bundle menuBundle = new Bundle();
                    menuBundle.PutString("PAGETYPE", "INTRO");
                    LayoutNavigation.BaseFragmentMove<MenuFragment>(CommonAppcompat, menuBundle, "MENUFRAG");
                }
            };

            btnTop.Click += delegate (object d, EventArgs f)
            {
                // ObjectAnimator drives the WebView's scrollY property from its current offset to
                // 0 over 500 ms, a smooth scroll to the top.
                var up = ObjectAnimator.OfInt(webView, "scrollY", webView.ScrollY, 0);
                up.SetDuration(500);
                up.Start();
            };

            webView.SetWebViewClient(new MacChainWebViewClient(CommonAppcompat));
            webView.SetWebChromeClient(new MacChainWebChromeClient(CommonAppcompat));
            // Values are inserted as given, with no encoding. For example, Month "3", Day "15" and
            // Num "2" give serverHost + "/Meditation/MacChainView.aspx?Month=3&Day=15&MacNum=2".
            webView.LoadUrl(string.Format(Resources.GetString(Resource.String.serverHost)+"/Meditation/MacChainView.aspx?Month={0}&Day={1}&MacNum={2}", month, day, num));
            return view;
        }

        /// <summary>
        /// The bar layout is inflated into the activity, so the buttons are looked up on
        /// CommonAppcompat.
        /// </summary>
        public override void SetActionBar()
        {
            CommonAppcompat.SupportActionBar.SetDisplayShowCustomEnabled(true);
            CommonAppcompat.SupportActionBar.SetCustomView(Resource.Layout.macchainactivity);
            CommonAppcompat.SupportActionBar.Elevation = 0;
            ImageButton btnBack = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.btnBack);
            ImageButton buttonSearch = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.btnSearch);

            btnBack.Click += delegate (object q, EventArgs w)      //포괄대리 위임
            {

                // Removes the fragment tagged "MACCHAIN", then pops back-stack entries down to and
                // including the one with that name.
                LayoutNavigation.BaseRemoveFragment(CommonAppcompat, "MACCHAIN");
                CommonAppcompat.SupportFragmentManager.PopBackStackImmediate("MACCHAIN", FragmentManager.PopBackStackInclusive);
                if (viewTYPE == "INTRO")
                    ((IntroActivity)CommonAppcompat).actionbarSet();
                else if (viewTYPE == "MAIN")
                    ((MainTitleActivity)CommonAppcompat).actionbarSet();
            };

            buttonSearch.Click += delegate (object e, EventArgs r)      //포괄대리 위임
            {
                Intent it = new Intent(CommonAppcompat, typeof(TotalSermonSearchActivity));
                CommonAppcompat.StartActivity(it);
                CommonAppcompat.OverridePendingTransition(Resource.Animation.activity_open_right, Resource.Animation.activity_close_left);
                CommonAppcompat.Finish();
            };
        }
    }

    /// <summary>
    /// Keeps only the activity, so the progress bar is found with the activity's FindViewById. That
    /// returns the first view with that id in the activity's hierarchy. With no
    /// ShouldOverrideUrlLoading override, links load inside the WebView.
    /// </summary>
    public class MacChainWebViewClient : WebViewClient
    {
        AppCompatActivity wActivity;

        public MacChainWebViewClient(AppCompatActivity activity)
        {
            wActivity = activity;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);

            ProgressBar progressBar = wActivity.FindViewById<ProgressBar>(Resource.Id.ProgressBar);
            progressBar.Activated = false;
            progressBar.Clickable = true;
            progressBar.Visibility = ViewStates.Gone;

            view.Visibility = ViewStates.Visible;
        }
    }

    public class MacChainWebChromeClient : WebChromeClient
    {
        private AppCompatActivity mActivity = null;

        public MacChainWebChromeClient(AppCompatActivity activity)
        {
            mActivity = activity;
        }

        /// <summary>
        /// Each alert becomes a non-cancelable warning dialog. Its button calls result.Confirm,
        /// which resumes the page's script, and true marks the alert as handled.
        /// </summary>
        public override bool OnJsAlert(WebView view, string url, string message, JsResult result)
        {
            AlertDialog.Builder b = new AlertDialog.Builder(mActivity);
            AlertDialog alert = b.Create();

            alert.SetTitle("경고");
            alert.SetIcon(Android.Resource.Drawable.IcDialogAlert);

            alert.SetMessage(message);

            alert.SetCancelable(false);
            alert.SetButton("확인", (sender, ev) =>
            {
                result.Confirm();
            });
            alert.Show();
            return true;
        }
    }
}
