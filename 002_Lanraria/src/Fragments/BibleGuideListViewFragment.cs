/*
 * Displays a single situation guide page whose full URL arrives in the "Path" argument, as passed
 * by BibleGuideListFragment's client. Its WebView client blocks every navigation, so the page is
 * view-only and links on it do nothing. The back button pops this entry and then reactivates the
 * guide list fragment found under the "BIBLEGUIDE" tag, restoring its action bar and calling its
 * OnResume directly.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.Fragment.App;
using System.Web;
using Lanraria.CommonCodes;

namespace Lanraria.Fragments
{
    public class BibleGuideListViewFragment : BaseFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The root view and the WebView are stored in BaseFragment's shared properties as well
            // as in locals.
            CommonView = inflater.Inflate(Resource.Layout.layout_bible, container, false);
            Android.Views.View view = CommonView;

            view.SetBackgroundColor(Color.White);
            view.Clickable = true;

            // Starts active and not clickable; OnPageFinished in the client reverses both.
            ProgressBar wProgressBar = view.FindViewById<ProgressBar>(Resource.Id.wProgress);
            wProgressBar.Activated = true;
            wProgressBar.Clickable = false;

            WebView webView = view.FindViewById<WebView>(Resource.Id.webView);
            CommonWebView = webView;
            webView.SetFitsSystemWindows(true);
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.CacheMode = CacheModes.NoCache;
            webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
            // Hardware layers from KitKat upward, software rendering on older releases.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
                webView.SetLayerType(LayerType.Hardware, null);
            else
                webView.SetLayerType(LayerType.Software, null);
            webView.Settings.LightTouchEnabled = true;
            webView.Settings.SetPluginState(WebSettings.PluginState.OnDemand);
            webView.Settings.SetSupportMultipleWindows(false);
            webView.Settings.UseWideViewPort = false;                    //690이상의 픽셀 적용
            webView.Settings.LoadWithOverviewMode = true;
            webView.Settings.SetAppCacheEnabled(true);
            // 로컬 스토리지 사용
            webView.Settings.DomStorageEnabled = true;
            webView.Settings.AllowContentAccess = true;
            webView.Settings.AllowFileAccess = true;
            webView.Settings.AllowFileAccessFromFileURLs = false;
            webView.Settings.AllowUniversalAccessFromFileURLs = false;
            //WebView의 레이아웃 알고리즘 중, SINGLE_COLUMN으로 설정 (배너 자동 확장 확인용)
            webView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);

            // Only the root view is handed to the client, which never pushes fragments and needs
            // just the progress bar.
            webView.SetWebViewClient(new BibleGuideListViewWebViewClient(view));
            webView.SetWebChromeClient(new WebChromeClient());

            Bundle item = Arguments;

            // Path must hold a loadable URL; a missing key gives null, which is passed straight to
            // LoadUrl.
            string url = item.GetString("Path");

            webView.LoadUrl(url);

            SetBottomMenuBar();
            return view;
        }

        public override void SetActionBar()
        {
            CommonAppcompat.SupportActionBar.SetDisplayShowCustomEnabled(true);
            CommonAppcompat.SupportActionBar.SetCustomView(Resource.Layout.layout_actionbar);
            CommonAppcompat.SupportActionBar.Elevation = 0;

            ImageButton prev_btn = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.actionbar_previous_button);
            ImageButton findbtn = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.actionbar_find_button);

            TextView titleBar = CommonAppcompat.FindViewById<TextView>(Resource.Id.actionbar_textview);

            // The title is fixed and does not depend on the arguments.
            titleBar.Text = "말씀가이드(상황별)";

            // Pops through "BIBLEHUIDESITUATIONVIEW" inclusively, then looks up the fragment
            // tagged "BIBLEGUIDE"; if none is found or it is not a BaseFragment, the cast gives
            // null and the next call throws.
            prev_btn.Click += delegate
            {
                LayoutNavigation.BaseRemoveFragment(CommonAppcompat, this);
                CommonAppcompat.SupportFragmentManager.PopBackStackImmediate("BIBLEHUIDESITUATIONVIEW", FragmentManager.PopBackStackInclusive);
                BaseFragment baseFragment = CommonAppcompat.SupportFragmentManager.FindFragmentByTag("BIBLEGUIDE") as BaseFragment;
                // The list fragment rebuilds its own action bar, and its OnResume is invoked by
                // hand rather than by the fragment lifecycle.
                baseFragment.ActionBarReSet();
                baseFragment.OnResume();
            };

            // Search opens the sermon search activity with a slide animation and finishes the
            // current activity.
            findbtn.Click += delegate
            {
                Intent intent = new Intent(CommonAppcompat, typeof(Lanraria.Activitys.TotalSermonSearchActivity));

                CommonAppcompat.StartActivity(intent);
                CommonAppcompat.OverridePendingTransition(Resource.Animation.pull_in_right, Resource.Animation.push_left_out);
                CommonAppcompat.Finish();
            };
        }

        /// <summary>
        /// Keeps the loaded page in place and ends the loading state once it has rendered.
        /// </summary>
        public class BibleGuideListViewWebViewClient : WebViewClient
        {
            View fragmentView;

            public BibleGuideListViewWebViewClient(View view)
            {
                this.fragmentView = view;
            }

#pragma warning disable CS0672
            [System.Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
#pragma warning restore CS0672
            public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string urlEncode)
            {
                string url = HttpUtility.UrlDecode(urlEncode);

                // Returning true for every URL means taps on links never change the page.
                return true;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);

                // Hides the bar and shows the WebView after each page load.
                ProgressBar progressBar = fragmentView.FindViewById<ProgressBar>(Resource.Id.wProgress);
                progressBar.Activated = false;
                progressBar.Clickable = true;
                progressBar.Visibility = ViewStates.Gone;
                view.Visibility = ViewStates.Visible;
            }
        }
    }
}
