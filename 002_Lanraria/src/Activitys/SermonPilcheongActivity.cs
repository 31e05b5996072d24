/*
 * Shows a server page in a WebView with a spinner until loading finishes, and turns taps on links
 * inside that page into native navigation. OnCreate sets up the WebView and loads a page built
 * from the WebUrl string resource. The nested client then handles each link: it opens the series
 * list fragment, closes the info panel, or does nothing, and it hides the spinner when a page
 * finishes. The action bar's info button and the client share IsInfo, so the button knows whether
 * its next tap should run infoShow or infoClose in the page.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using System.Web;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Lanraria.CommonCodes;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Lanraria.Activitys
{
    [Activity(Label = "은샘공동체", Theme = "@style/MyTheme.Base", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class SermonPilcheongActivity : CommonCodes.BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Columns);  // WebView

            var progress = FindViewById<ProgressBar>(Resource.Id.progress);
            progress.Activated = true;
            progress.Clickable = true;
            progress.Visibility = ViewStates.Visible;

            var commonWebView = CommonWebView = FindViewById<WebView>(Resource.Id.OnlineWebView);
            // The WebView stays invisible until the nested client's OnPageFinished makes it
            // visible and hides the progress bar.
            commonWebView.Visibility = ViewStates.Invisible;
            commonWebView.SetFitsSystemWindows(true);

            commonWebView.Settings.CacheMode = CacheModes.NoCache;
            commonWebView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
            // Below KitKat the view renders with a software layer; from KitKat on it uses a
            // hardware layer.
            if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Kitkat)
            {
                commonWebView.SetLayerType(LayerType.Software, null);
            }
            else
            {
                commonWebView.SetLayerType(LayerType.Hardware, null);
            }
            commonWebView.Settings.JavaScriptEnabled = true;
            commonWebView.Settings.SetPluginState(WebSettings.PluginState.OnDemand);
            commonWebView.Settings.SetSupportMultipleWindows(false);
            commonWebView.Settings.UseWideViewPort = false;  // true는 메타태그의 값. false는 디바이스가 제공. viewport문
            commonWebView.Settings.LoadWithOverviewMode = true;  // 웹뷰에서 이미지가 넓어보이게

            // 캐시용
            commonWebView.Settings.SetAppCacheEnabled(true);
            commonWebView.Settings.DomStorageEnabled = true;
            commonWebView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);

            // The custom client is attached before LoadUrl, so it already handles link taps and
            // the finish event of this first load.
            commonWebView.SetWebViewClient(new SermonPilcheongWebViewClient(this));
            commonWebView.SetWebChromeClient(new WebChromeClient());

            // The address is the WebUrl string resource with the page path appended.
            commonWebView.LoadUrl(Resources.GetString(Resource.String.WebUrl) + "/Sermon/PasterSermonRequired.aspx");


            // 네트워크 연결 여부($네트워크 상태 확인 bool)
            var networkStatus = CommonCodes.Util.GetConnectionStatus(this);

            // $네트워크 사용 가능 여부
            bool isConnected = networkStatus != null && networkStatus.IsConnected;

            // TopBar($Bottom) 가져오기.
            SetBottomMenuBar();

            // 뒤로가기 - 프로그램 종료
            BackPressClose();

        }

        // $DB가불러온 홈페이지를 webview에 출력할 수 있게 연결해주는 일종의 통로
        public class SermonPilcheongWebViewClient : WebViewClient
        {
            /// <summary>
            /// Kept so the client can reach the activity's WebView, progress bar, fragment
            /// navigation and IsInfo flag.
            /// </summary>
            private readonly SermonPilcheongActivity wActivity;

            public SermonPilcheongWebViewClient(SermonPilcheongActivity activity)
            {
                wActivity = activity;
            }

            // url을 로딩할 대 어떻게 할 것인가
            [Obsolete(
                "ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
            public override bool ShouldOverrideUrlLoading(WebView view, string urlEncode)
            {
                // url 디코딩
                string decodeUrl = HttpUtility.UrlDecode(urlEncode);


                // $네트워크 연결 여부($네트워크 상태 확인 bool)
                var networkStatus = CommonCodes.Util.GetConnectionStatus(wActivity);
                bool isConnected = networkStatus != null && networkStatus.IsConnected;


                // Links are matched on the decoded URL. A link containing SermonList.aspx opens
                // the series list fragment, tagged SERIESSERMONLIST, with TYPE set to PILCHEONG
                // and the whole decoded URL as Path.
                if (decodeUrl.Contains("SermonList.aspx"))
                {
                    Bundle bundle = new Bundle();
                    bundle.PutString("TYPE", "PILCHEONG");
                    bundle.PutString("Path", decodeUrl);
                    LayoutNavigation.BaseFragmentMove<Fragments.SeriesSermonListFragment>(wActivity, bundle, "SERIESSERMONLIST");
                }
                else if (decodeUrl.Contains("^INFOCLOSE"))
                {
                    // A link containing ^INFOCLOSE closes the page's info panel and clears IsInfo,
                    // so the action bar button's next tap shows the panel again.
                    wActivity.CommonWebView.EvaluateJavascript("javascript:infoClose();", null);
                    wActivity.IsInfo = false;
                }

                // Returning true for every URL means the WebView itself never navigates. Links
                // that match neither case do nothing.
                return true;
            }

            

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);

                // The progress bar is looked up again through the activity because the client
                // holds no reference to it. This runs after every finished page, not only the
                // first.
                var progress = wActivity.FindViewById<ProgressBar>(Resource.Id.progress);
                progress.Activated = false;
                progress.Clickable = true;
                progress.Visibility = ViewStates.Gone;
                view.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Shared by the info button in SetActionBar and the client's ^INFOCLOSE handling, so both
        /// agree on whether the panel is open.
        /// </summary>
        public bool IsInfo { get => isInfo; set => isInfo = value; }

        private bool isInfo = false;

        public override void SetActionBar()
        {
            CommonAppCompat.SupportActionBar.SetDisplayShowCustomEnabled(true);
            CommonAppCompat.SupportActionBar.SetCustomView(Resource.Layout.SeriesSermon_Action);
            CommonAppCompat.SupportActionBar.Elevation = 0;

            var SearchTitleBackButton = FindViewById<ImageButton>(Resource.Id.SearchTitleBackButton);
            var SermonTitleSearchButton = FindViewById<ImageButton>(Resource.Id.SermonTitleSearchButton);
            var Seriestitle = FindViewById<TextView>(Resource.Id.Seriestitle);
            Seriestitle.Text = "필청(必聽) 말씀 시리즈";
            // The back button adds the overlay and menu fragments only when no fragment tagged
            // MENUFRAG exists, so repeated taps do not stack menus.
            SearchTitleBackButton.Click += (s, e) =>
            {
                CommonAppCompat.RunOnUiThread(() =>
                {
                    Fragment FRAGMENTMENU = SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                    if (FRAGMENTMENU == null)
                    {
                        Bundle bundle1 = new Bundle();
                        bundle1.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<Fragments.OpacityFragment>(this, bundle1, "OPACITY");

                        Bundle bundle2 = new Bundle();
                        bundle2.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<Fragments.MenuFragment>(this, bundle2, "MENUFRAG");
                    }

                });
            };

            // $인포
            SermonTitleSearchButton.Click += (s, e) =>
            {
                // The button toggles the panel. With isInfo false the tap runs infoShow and isInfo
                // flips to true, so the next tap runs infoClose.
                if (!isInfo)
                {
                    CommonWebView.EvaluateJavascript("javascript:infoShow();", null);
                }
                else
                {
                    CommonWebView.EvaluateJavascript("javascript:infoClose();", null);
                }
                isInfo = !isInfo;
            };


        }
    }
}
