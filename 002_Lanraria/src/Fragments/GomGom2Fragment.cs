/*
 * Shows a page in a full-screen WebView whose address comes from the fragment's "Path" argument,
 * with a progress bar over it until the first load finishes. Its WebViewClient catches every link
 * the page tries to open. It acts only on a link whose decoded text holds "^LIST", which replaces
 * the host activity with GomGom2Activity. SetActionBar swaps in a custom bar whose back button
 * pops this fragment and hands the action bar back to the host activity. Its search button
 * replaces the host with TotalSermonSearchActivity.
 */
using Android.Content;
using Android.Graphics;
using Android.Webkit;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;

using System;

using Lanraria.Activitys;
using Lanraria.CommonCodes;
using System.Web;

namespace Lanraria.Fragments
{
    public class GomGom2Fragment : BaseFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // CommonView and CommonWebView (below) keep this fragment's views for the base class.
            View view = CommonView = inflater.Inflate(Resource.Layout.gomgom2, container, false);
            view.SetBackgroundColor(Color.White);
            view.Clickable = true;

            ProgressBar progressBar = view.FindViewById<ProgressBar>(Resource.Id.ProgressBar);
            // The progress bar starts active. GomGom2WebViewClient.OnPageFinished hides it through
            // the fragmentView it is given.
            progressBar.Activated = true;
            progressBar.Clickable = false;

            WebView webView = view.FindViewById<WebView>(Resource.Id.webview);
            CommonWebView = webView;

            webView.SetFitsSystemWindows(true);
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.CacheMode = CacheModes.CacheElseNetwork;
            webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
            // KitKat and later draw the WebView on a hardware layer. Older versions fall back to a
            // software layer.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                webView.SetLayerType(LayerType.Hardware, null);
            }
            else
            {
                webView.SetLayerType(LayerType.Software, null);
            }
            webView.Settings.LightTouchEnabled = true;
            webView.Settings.SetPluginState(WebSettings.PluginState.OnDemand);
            webView.Settings.SetSupportMultipleWindows(false);
            webView.Settings.UseWideViewPort = false;
            webView.Settings.LoadWithOverviewMode = true;
            webView.Settings.SetAppCacheEnabled(true);

            webView.Settings.DomStorageEnabled = true;
            webView.Settings.AllowContentAccess = true;
            // File URLs may read local files, and scripts loaded from them may reach other file
            // and web origins.
            webView.Settings.AllowFileAccess = true;            //파일 접근 설정
            webView.Settings.AllowFileAccessFromFileURLs = true;        //스크립트를 통한 파일 접근 설정
            webView.Settings.AllowUniversalAccessFromFileURLs = true;
            webView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);

            webView.SetWebViewClient(new GomGom2WebViewClient(view, CommonAppcompat));
            webView.SetWebChromeClient(new WebChromeClient());

            // Arguments must be set and hold a "Path" string. With no Arguments bundle, GetString
            // is called on null.
            Bundle bundle = Arguments;
            webView.LoadUrl(bundle.GetString("Path"));

            // Runs after the WebView is set up and before the view is returned.
            SetBottomMenuBar();
            return view;
        }

        /// <summary>
        /// The custom bar is inflated into the activity's action bar, so btnBack, btnSearch and
        /// txtTitle are looked up on the activity, not on this fragment's view.
        /// </summary>
        public override void SetActionBar()
        {
            CommonAppcompat.SupportActionBar.SetDisplayShowCustomEnabled(true);
            CommonAppcompat.SupportActionBar.SetCustomView(Resource.Layout.totalsermonsearchactivity);
            CommonAppcompat.SupportActionBar.Elevation = 0;
            ImageButton btnBack = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.btnBack);
            ImageButton buttonSearch = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.btnSearch);

            TextView textView = CommonAppcompat.FindViewById<TextView>(Resource.Id.txtTitle);
            textView.Text = "곰곰이 생각";

            btnBack.Click += delegate (object q, EventArgs w)      //포괄대리 위임
            {
                LayoutNavigation.BaseRemoveFragment(CommonAppcompat, this);
                // Pops the back stack down to and including the entry named "GOMGOM2".
                CommonAppcompat.SupportFragmentManager.PopBackStackImmediate("GOMGOM2", FragmentManager.PopBackStackInclusive);

                // The "type" argument picks how the host is restored. "main" means the host must
                // be a MainTitleActivity, and any other value, null included, casts it to
                // BaseActivity.
                if (Arguments.GetString("type") == "main")
                {
                    ((MainTitleActivity)CommonAppcompat).actionbarSet();
                    ((MainTitleActivity)CommonAppcompat).WebViewResume();
                }
                else
                {
                    ((BaseActivity)CommonAppcompat).SetActionBar();
                    ((BaseActivity)CommonAppcompat).ActiveOnResume();
                }
            };

            // Opens the sermon search screen with a slide animation and finishes the host
            // activity, so back won't return here.
            buttonSearch.Click += delegate (object e, EventArgs r)      //포괄대리 위임
            {
                Intent it = new Intent(CommonAppcompat, typeof(TotalSermonSearchActivity));
                CommonAppcompat.StartActivity(it);
                CommonAppcompat.OverridePendingTransition(Resource.Animation.activity_open_right, Resource.Animation.activity_close_left);
                CommonAppcompat.Finish();
            };
        }

        /// <summary>
        /// Holds the fragment's root view so it can find the progress bar after loading ends.
        /// </summary>
        public class GomGom2WebViewClient : WebViewClient
        {
            AppCompatActivity wActivity;
            View fragmentView;

            public GomGom2WebViewClient(View view, AppCompatActivity activity)
            {
                wActivity = activity;
                fragmentView = view;
            }

            [System.Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 " +
                "작동한다. 모든 안드로이드 버전에서 지원함. 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
            public override bool ShouldOverrideUrlLoading(WebView view, string urlEncode)
            {
                // The URL is decoded first, so an encoded "%5ELIST" still matches the "^LIST"
                // check.
                string url = HttpUtility.UrlDecode(urlEncode);

                // "^LIST" links start GomGom2Activity with no animation flag and a new task, then
                // finish the current activity.
                if (url.Contains("^LIST"))
                {
                    wActivity.RunOnUiThread(delegate ()
                    {
                        Intent intent = new Intent(wActivity, typeof(GomGom2Activity));
                        intent.SetFlags(ActivityFlags.NoAnimation);
                        intent.AddFlags(ActivityFlags.NewTask);
                        wActivity.StartActivity(intent);
                        wActivity.OverridePendingTransition(Resource.Animation.activity_open_right, Resource.Animation.activity_close_left);
                        wActivity.Finish();
                    });
                }
                // True is returned for every URL, so the WebView never follows a clicked link
                // itself. Links without "^LIST" do nothing.
                return true;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);

                // The progress bar is looked up in this fragment's view rather than the
                // activity's.
                ProgressBar progressBar = fragmentView.FindViewById<ProgressBar>(Resource.Id.ProgressBar);
                progressBar.Activated = false;
                progressBar.Clickable = true;
                progressBar.Visibility = ViewStates.Gone;

                // Makes sure the WebView is shown after the load.
                view.Visibility = ViewStates.Visible;
            }
        }
    }
}
