/*
 * Shows one of three Bible guide index pages (thematic, situation, yearly) in a WebView and turns
 * taps on sermon or situation links into native fragments. The string "index" from the arguments
 * selects both the action bar title and the page. It is read only inside SetActionBar, so that
 * method has to run before OnCreateView, or the idx field is still empty and no page is loaded.
 * The nested client passes the tapped URL onward: sermons open in SermonViewFragment, situation
 * lists in BibleGuideListViewFragment, which loads that URL itself.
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
    /// <summary>
    /// 말씀가이드 프래그먼트(인덱스, 목록) <br />
    /// index를 통해 주제별, 상황별, 년도별을 구분 <br />
    /// </summary>
    public class BibleGuideListFragment : BaseFragment
    {
        /// <summary>
        /// Holds "0", "1" or "2" from the "index" argument; any other value, including the empty
        /// initial one, matches no branch in OnCreateView or SetActionBar.
        /// </summary>
        string idx = string.Empty;  //목록 페이지 가이드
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

            // Starts active and not clickable; the client's OnPageFinished reverses both and hides
            // the bar.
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

            // The client receives the host activity so it can push fragments when a link is
            // tapped.
            webView.SetWebViewClient(new BibleGuideListWebViewClient(this, view, CommonAppcompat));
            webView.SetWebChromeClient(new WebChromeClient());

            // "0" loads BibleGuide_Thematic.aspx, "1" BibleGuide_Situation.aspx and "2"
            // BibleGuide_Yearly.aspx, each under the MOBILE_COUNTRY base; any other idx leaves the
            // WebView without a page.
            if (idx == "0")
                webView.LoadUrl(Resources.GetString(Resource.String.MOBILE_COUNTRY) + "/Sermon/BibleGuide_Thematic.aspx");
            else if (idx == "1")
                webView.LoadUrl(Resources.GetString(Resource.String.MOBILE_COUNTRY) + "/Sermon/BibleGuide_Situation.aspx");
            else if (idx == "2")
                webView.LoadUrl(Resources.GetString(Resource.String.MOBILE_COUNTRY) + "/Sermon/BibleGuide_Yearly.aspx");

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

            // Arguments must be non-null here; GetString returns null for a missing key, which
            // leaves idx null, the title unchanged and, in OnCreateView, no page loaded.
            Bundle item = Arguments;
            idx = item.GetString("index");

            // Each title matches the page that OnCreateView picks for the same idx.
            if (idx == "0")
                titleBar.Text = "말씀가이드(주제별)";
            else if (idx == "1")
                titleBar.Text = "말씀가이드(상황별)";
            else if (idx == "2")
                titleBar.Text = "말씀가이드(년도별)";

            // Back removes this fragment, pops the stack through the "BIBLEGUIDE" entry
            // inclusively and returns the action bar to the host, which must be a BaseActivity or
            // the casts give null and the calls throw.
            prev_btn.Click += delegate
            {
                LayoutNavigation.BaseRemoveFragment(CommonAppcompat, this);
                CommonAppcompat.SupportFragmentManager.PopBackStackImmediate("BIBLEGUIDE", FragmentManager.PopBackStackInclusive);
                (CommonAppcompat as BaseActivity).SetActionBar();
                (CommonAppcompat as BaseActivity).ActiveOnResume();
            };

            // Search opens the sermon search activity with a slide animation and finishes the
            // current activity.
            findbtn.Click += delegate
            {
                Intent intent = new Intent(CommonAppcompat, typeof(TotalSermonSearchActivity));

                CommonAppcompat.StartActivity(intent);
                CommonAppcompat.OverridePendingTransition(Resource.Animation.pull_in_right, Resource.Animation.push_left_out);
                CommonAppcompat.Finish();
            };
        }


        /// <summary>
        /// Intercepts link taps in the guide pages and opens their targets as native fragments
        /// instead of inside this WebView.
        /// </summary>
        public class BibleGuideListWebViewClient : WebViewClient
        {
            Fragment fragment;
            AndroidX.AppCompat.App.AppCompatActivity appCompatActivity;
            View fragmentView;


            public BibleGuideListWebViewClient(Fragment fragment, View view, AndroidX.AppCompat.App.AppCompatActivity appCompatActivity)
            {
                this.fragment = fragment;
                this.appCompatActivity = appCompatActivity;
                this.fragmentView = view;
            }

            #pragma warning disable CS0672
            [System.Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
            #pragma warning restore CS0672
            public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string urlEncode)
            {
                // The decoded URL is what the next fragment receives, so it loads a plain, not
                // percent-encoded, address.
                string url = HttpUtility.UrlDecode(urlEncode);

                // SermonView.aspx is tested first; a sermon link is pushed under the "SERMONVIEW"
                // tag with TYPE "BIBLEGUIDE" and its full URL as Path.
                if (url.Contains("SermonView.aspx"))
                {
                    //말씀가이드
                    Bundle args = new Bundle();
                    args.PutString("TYPE", "BIBLEGUIDE");
                    args.PutString("Path", url);

                    LayoutNavigation.BaseFragmentMove<SermonViewFragment>(appCompatActivity, args, "SERMONVIEW");
                }
                else if (url.Contains("BibleGuide_SituationView.aspx"))
                {
                    //상황별 설교리스트 뷰 상단 창.
                    Bundle args = new Bundle();
                    // Situation views carry only Path; the pushed fragment is tagged
                    // "BIBLEHUIDESITUATIONVIEW", the same name its own back button pops.
                    args.PutString("Path", url);
                    LayoutNavigation.BaseFragmentMove<BibleGuideListViewFragment>(appCompatActivity, args, "BIBLEHUIDESITUATIONVIEW");
                }

                // Every URL is consumed, so links matching neither pattern do nothing.
                return true;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);

                // Ends the loading state after each page load by hiding the bar and showing the
                // WebView.
                ProgressBar progressBar = fragmentView.FindViewById<ProgressBar>(Resource.Id.wProgress);
                progressBar.Activated = false;
                progressBar.Clickable = true;
                progressBar.Visibility = ViewStates.Gone;
                view.Visibility = ViewStates.Visible;
            }
        }
    }
}
