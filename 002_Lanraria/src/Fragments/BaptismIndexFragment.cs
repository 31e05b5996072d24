/*
 * Shows a server-rendered baptism page in a WebView and turns taps on its marked links into native
 * fragment navigation. OnCreateView configures the WebView, attaches the nested client, and loads
 * a page whose query carries the integer "Idx" from the fragment's arguments. The client hides the
 * progress bar when a page finishes and intercepts every link. SetActionBar wires the shared
 * action bar so its back button unwinds the "BAPTISMINDEX" back stack entry and hands the bar back
 * to the host activity.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.Fragment.App;
using System.Web;
using Lanraria.Activitys;
using Lanraria.CommonCodes;

namespace Lanraria.Fragments
{
    public class BaptismIndexFragment : BaseFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The root view is kept in BaseFragment's CommonView as well as the local, and the
            // WebView below is also published through CommonWebView.
            CommonView = inflater.Inflate(Resource.Layout.layout_bible, container, false);
            Android.Views.View view = CommonView;

            view.SetBackgroundColor(Color.White);
            view.Clickable = true;

            // The bar starts active and not clickable; the client's OnPageFinished reverses both
            // and hides it.
            ProgressBar wProgressBar = view.FindViewById<ProgressBar>(Resource.Id.wProgress);
            wProgressBar.Activated = true;
            wProgressBar.Clickable = false;

            WebView webView = view.FindViewById<WebView>(Resource.Id.webView);
            CommonWebView = webView;
            webView.SetFitsSystemWindows(true);
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.CacheMode = CacheModes.NoCache;
            webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
            // Hardware layers are used from KitKat upward; older releases fall back to software
            // rendering.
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
            // File URLs may not read other files or cross origins, while plain file and content
            // access stay enabled.
            webView.Settings.AllowFileAccessFromFileURLs = false;
            webView.Settings.AllowUniversalAccessFromFileURLs = false;
            //WebView의 레이아웃 알고리즘 중, SINGLE_COLUMN으로 설정 (배너 자동 확장 확인용)
            webView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);

            // The client gets this fragment's root view so it can find the progress bar after each
            // page load.
            webView.SetWebViewClient(new BaptismIndexWebViewClient(this, view, CommonAppcompat));
            webView.SetWebChromeClient(new WebChromeClient());


            // Arguments must be non-null or GetInt throws; a missing "Idx" key yields 0, so the
            // page is requested with params=0.
            Bundle item = Arguments;
            int idx = item.GetInt("Idx");

            // The base address comes from the MOBILE_COUNTRY string resource; for Idx 12 the
            // appended path is /Office/BaptismIndex.aspx?params=12.
            webView.LoadUrl(Resources.GetString(Resource.String.MOBILE_COUNTRY) + string.Format("/Office/BaptismIndex.aspx?params={0}", idx));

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
            titleBar.Text = "세례교육신청";

            // Back removes this fragment, pops the stack through the "BAPTISMINDEX" entry
            // inclusively, then casts the host to BaseActivity to restore its action bar and
            // resume it; a host of another type makes the cast null and these calls throw.
            prev_btn.Click += delegate
            {
                LayoutNavigation.BaseRemoveFragment(CommonAppcompat, this);
                CommonAppcompat.SupportFragmentManager.PopBackStackImmediate("BAPTISMINDEX", FragmentManager.PopBackStackInclusive);
                (CommonAppcompat as BaseActivity).SetActionBar();
                (CommonAppcompat as BaseActivity).ActiveOnResume();
            };

            // Search opens the sermon search activity with a slide animation and finishes the
            // current activity, so it is no longer on the activity stack.
            findbtn.Click += delegate
            {
                Intent intent = new Intent(CommonAppcompat, typeof(TotalSermonSearchActivity));

                CommonAppcompat.StartActivity(intent);
                CommonAppcompat.OverridePendingTransition(Resource.Animation.pull_in_right, Resource.Animation.push_left_out);
                CommonAppcompat.Finish();
            };
        }

        /// <summary>
        /// Routes link taps from the baptism page to native fragments and ends the loading state
        /// when a page is done.
        /// </summary>
        public class BaptismIndexWebViewClient : WebViewClient
        {
            Fragment fragment;
            AndroidX.AppCompat.App.AppCompatActivity appCompatActivity;
            View fragmentView;

            public BaptismIndexWebViewClient(Fragment fragment, View view, AndroidX.AppCompat.App.AppCompatActivity appCompatActivity)
            {
                this.fragment = fragment;
                this.appCompatActivity = appCompatActivity;
                this.fragmentView = view;
            }

            #pragma warning disable CS0672
            [System.Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
            #pragma warning restore CS0672
            public override bool ShouldOverrideUrlLoading(global::Android.Webkit.WebView view, string urlEncode)
            {
                // Links arrive percent-encoded, so they are decoded first; an encoded caret then
                // matches the ^ markers below.
                string url = HttpUtility.UrlDecode(urlEncode);

                //세례 교육 신청 클릭
                if (url.Contains("^APPLYBAPTISM"))
                    LayoutNavigation.BaseFragmentMove<ApplyBaptismFragment>(appCompatActivity, "APPLYBAPTISM");

                //유아 세례 기도 클릭
                else if (url.Contains("^APPLYINFANTBAPTISM"))
                    LayoutNavigation.BaseFragmentMove<ApplyInfantBaptismFragment>(appCompatActivity, "APPLYINFANTBAPTISM");

                // Returning true for every URL keeps the WebView from navigating itself; links
                // with neither marker do nothing.
                return true;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);

                // Runs after each page load, so later loads just reapply the hidden state.
                ProgressBar progressBar = fragmentView.FindViewById<ProgressBar>(Resource.Id.wProgress);
                progressBar.Activated = false;
                progressBar.Clickable = true;
                progressBar.Visibility = ViewStates.Gone;
                view.Visibility = ViewStates.Visible;
            }
        }
    }
}
