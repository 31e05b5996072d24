/*
 * Two portrait-locked activities show pages from the site address in the WebViewUrl string
 * resource inside a WebView. NewsActivity loads the notice, news or bulletin list, chosen by the
 * intent's "TYPE" extra. OnlineContributionActivity loads a single contribution page. Each screen
 * shows a progress bar and hides the WebView until its WebViewClient's OnPageFinished swaps the
 * two. Both clients return true for every navigation, so the WebView never follows a link itself:
 * the news client opens detail fragments tagged NOTICEVIEW or NEWSVIEW or hands a PDF to another
 * app, and the contribution client copies text to the clipboard. Back presses close, in order, the
 * menu overlay, the detail fragment or the fullscreen state, and finally the screen itself,
 * returning to MainTitleActivity.
 */
using System;
using System.Collections.Generic;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Lanraria.CommonCodes;
using Lanraria.Fragments;

namespace Lanraria.Activitys
{
    // 홈페이지 공지사항, 새소식, 주보 목록 화면 ViewType 1:공지사항 2:새소식 3:주보 액티비티
    [Activity(Label = "한빛공동체", Theme = "@style/MyTheme.Base", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class NewsActivity : BaseActivity
    {
        /// <summary>
        /// Holds a WebNewsType value copied from the "TYPE" extra, and only SetActionBar assigns
        /// it. While it is still 0, OnBackPressed takes its last branch, which only closes the menu
        /// or leaves the screen, the same as for Paper.
        /// </summary>
        int ViewType = 0;

        // 공지사항 액션바
        public void noticeactionbarSet()
        {
            // Rebuilds the notice header after OnBackPressed pops a NOTICEVIEW detail fragment.
            // SetCustomView inflates a fresh HeaderViewNew, so the buttons found below are new
            // views and need their click handlers attached again.
            SupportActionBar.SetDisplayShowCustomEnabled(true);
            SupportActionBar.SetCustomView(Resource.Layout.HeaderViewNew);
            SupportActionBar.Elevation = 0;

            ImageButton menubtn = FindViewById<ImageButton>(Resource.Id.menubtnnew);
            ImageButton searchbtn = FindViewById<ImageButton>(Resource.Id.searchbtnnew);

            menubtn.Click += delegate
            {
                // 메뉴 클릭 했을때
                RunOnUiThread(() =>
                {
                    // The menu opens only when no fragment tagged MENUFRAG exists, so extra taps
                    // while it is showing do nothing. The OPACITY backdrop is added first and
                    // MENUFRAG on top of it. OnBackPressed looks for OPACITY to tell whether the
                    // menu is open.
                    AndroidX.Fragment.App.Fragment menuFragment = SupportFragmentManager.FindFragmentByTag(@"MENUFRAG");
                    if (menuFragment == null)
                    {
                        // 백그라운드 메뉴fragment 띄우기
                        Bundle bundle = new Bundle();
                        bundle.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<OpacityFragment>(this, bundle, "OPACITY");
                        // 메뉴fragment 띄우기
                        Bundle bundle2 = new Bundle();
                        bundle2.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<MenuFragment>(this, bundle2, "MENUFRAG");
                    }
                });
            };

            searchbtn.Click += delegate
            {
                // 검색 클릭 했을때
                RunOnUiThread(() =>
                {
                    // 통합 설교 검색 화면으로 나가기
                    Intent INewsSearch = new Intent(this, typeof(TotalSermonSearchActivity));
                    // Search leaves this screen for good: it starts TotalSermonSearchActivity,
                    // plays the left_in/right_out transition and calls Finish, so back from search
                    // will not return here.
                    StartActivity(INewsSearch);
                    OverridePendingTransition(Resource.Animation.left_in, Resource.Animation.right_out);
                    Finish();
                });
            };
        }

        // 새소식 액션바
        public void newsactionBarSet()
        {
            // Same wiring as noticeactionbarSet but inflates HeaderViewMain. OnBackPressed calls
            // it after popping a NEWSVIEW detail fragment.
            SupportActionBar.SetDisplayShowCustomEnabled(true);
            SupportActionBar.SetCustomView(Resource.Layout.HeaderViewMain);
            SupportActionBar.Elevation = 0;

            ImageButton menubtn = FindViewById<ImageButton>(Resource.Id.menubtnnew);
            ImageButton searchbtn = FindViewById<ImageButton>(Resource.Id.searchbtnnew);

            menubtn.Click += delegate
            {
                // 메뉴 클릭 했을때
                RunOnUiThread(() =>
                {
                    // Same MENUFRAG guard as the notice header: the backdrop and then the menu are
                    // added only when no menu is showing.
                    AndroidX.Fragment.App.Fragment menuFragment = SupportFragmentManager.FindFragmentByTag(@"MENUFRAG");
                    if (menuFragment == null)
                    {
                        // 백그라운드 메뉴fragment 띄우기
                        Bundle bundle = new Bundle();
                        bundle.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<OpacityFragment>(this, bundle, "OPACITY");
                        // 메뉴fragment 띄우기
                        Bundle bundle2 = new Bundle();
                        bundle2.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<MenuFragment>(this, bundle2, "MENUFRAG");
                    }
                });
            };

            searchbtn.Click += delegate
            {
                // 검색 클릭 했을때
                RunOnUiThread(() =>
                {
                    // 통합 설교 검색 화면으로 나가기
                    Intent INewsSearch = new Intent(this, typeof(TotalSermonSearchActivity));
                    StartActivity(INewsSearch);
                    OverridePendingTransition(Resource.Animation.left_in, Resource.Animation.right_out);
                    Finish();
                });
            };
        }

        // 액션바 활성화
        public void actionBarShow()
        {
            SupportActionBar.Show();
        }


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The layout must be set before any FindViewById, because progressBar3 and webView2
            // come from WebViewLayout. NewsWebViewClient later looks up the same two ids.
            SetContentView(Resource.Layout.WebViewLayout);

            // 프로그래스바
            ProgressBar progressBar1 = FindViewById<ProgressBar>(Resource.Id.progressBar3);
            // The spinner stays visible and the WebView invisible until
            // NewsWebViewClient.OnPageFinished hides the bar and shows the WebView.
            progressBar1.Activated = true;
            progressBar1.Clickable = true;
            progressBar1.Visibility = ViewStates.Visible;

            // 웹뷰
            CommonWebView = FindViewById<WebView>(Resource.Id.webView2);
            CommonWebView.Visibility = ViewStates.Invisible;
            CommonWebView.SetFitsSystemWindows(true);
            // NoCache makes the WebView load from the network rather than its cache, so the lists
            // show current site content.
            CommonWebView.Settings.CacheMode = CacheModes.NoCache;
            CommonWebView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);

            // Hardware layer from KitKat (API 19) onward, software layer on older versions.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Kitkat)
            {
                CommonWebView.SetLayerType(LayerType.Hardware, null);
            }
            else
            {
                CommonWebView.SetLayerType(LayerType.Software, null);
            }

            CommonWebView.Settings.JavaScriptEnabled = true;
            CommonWebView.Settings.SetPluginState(WebSettings.PluginState.OnDemand);
            CommonWebView.Settings.SetSupportMultipleWindows(false);
            CommonWebView.Settings.UseWideViewPort = false;
            CommonWebView.Settings.LoadWithOverviewMode = true;
            CommonWebView.Settings.SetAppCacheEnabled(true);
            CommonWebView.Settings.DomStorageEnabled = true;
            CommonWebView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);
            // The client gets this activity so it can find views and push detail fragments into
            // it.
            CommonWebView.SetWebViewClient(new NewsWebViewClient(this));
            CommonWebView.SetWebChromeClient(new IntroWebChromeClient(this));

            NetworkInfo currentNetworkInfo = Util.GetConnectionStatus(this);
            var isConnected = currentNetworkInfo != null && currentNetworkInfo.IsConnected
                              ? true : false;

            // The "TYPE" extra falls back to Notice (1) when absent. For example, TYPE 3 loads
            // WebViewUrl + "/News/PaperList.aspx". A value outside 1–3 matches no case, so nothing
            // loads and the spinner keeps showing.
            var newsType = this.Intent.GetIntExtra("TYPE", (int)WebNewsType.Notice);

            switch (newsType)
            {
                // 공지사항
                case (int)WebNewsType.Notice:
                    CommonWebView.LoadUrl(Resources.GetString(Resource.String.WebViewUrl) + @"/News/NoticeList.aspx");
                    break;
                // 새소식
                case (int)WebNewsType.News:
                    CommonWebView.LoadUrl(Resources.GetString(Resource.String.WebViewUrl) + @"/News/NewsList.aspx");
                    break;
                // 주보
                case (int)WebNewsType.Paper:
                    CommonWebView.LoadUrl(Resources.GetString(Resource.String.WebViewUrl) + @"/News/PaperList.aspx");
                    break;
            }

            // Bottom bar handlers and BackPressClose run after the page load has been started.
            SetBottomMenuBar();
            BackPressClose();
        }

        public override void OnBackPressed()
        {
            // Back press priority: an open menu (OPACITY present) closes first. Next the detail
            // fragment for the current ViewType closes. Only when neither exists does the screen
            // leave for MainTitleActivity.
            AndroidX.Fragment.App.Fragment opacityFragment = SupportFragmentManager.FindFragmentByTag("OPACITY");
            if (ViewType == (int)WebNewsType.Notice)
            {
                AndroidX.Fragment.App.Fragment noticeView = SupportFragmentManager.FindFragmentByTag(@"NOTICEVIEW");
                if (opacityFragment != null)
                {
                    // 메뉴 닫기
                    BackPressMenuClose(opacityFragment);
                }
                else if (noticeView != null && opacityFragment == null)
                {
                    // The detail fragment is removed, then every back stack entry up to and
                    // including the one named "NOTICEVIEW" is popped. After that the notice header
                    // is rebuilt.
                    LayoutNavigation.BaseRemoveFragment(this, noticeView);
                    SupportFragmentManager.PopBackStackImmediate("NOTICEVIEW", (int)PopBackStackFlags.Inclusive);

                    noticeactionbarSet();
                }
                else
                {
                    // Exit path: pop one back stack entry, start MainTitleActivity with
                    // NoAnimation and NewTask, then Finish this activity.
                    SupportFragmentManager.PopBackStackImmediate();
                    // 이전 화면으로 나가기
                    Intent backIntent = new Intent(this, typeof(MainTitleActivity));
                    backIntent.SetFlags(ActivityFlags.NoAnimation);
                    backIntent.AddFlags(ActivityFlags.NewTask);
                    StartActivity(backIntent);
                    OverridePendingTransition(Resource.Animation.left_in, Resource.Animation.right_out);
                    Finish();
                }
            }
            else if (ViewType == (int)WebNewsType.News)
            {
                AndroidX.Fragment.App.Fragment newsView = SupportFragmentManager.FindFragmentByTag(@"NEWSVIEW");
                if (opacityFragment != null)
                {
                    // 메뉴 닫기
                    BackPressMenuClose(opacityFragment);
                }
                else if (newsView != null && opacityFragment == null)
                {
                    // A landscape NEWSVIEW is treated as the WebChromeClient fullscreen
                    // custom-view state. This branch undoes that state and leaves the detail
                    // fragment open. A second back press then closes the detail.
                    if (newsView.Activity.RequestedOrientation == ScreenOrientation.Landscape)
                    {
                        var view = newsView.View;
                        var orientation = ScreenOrientation.Portrait;

                        Window windowCustomFullScreen;
                        WindowManagerLayoutParams attrsCustomFullScreen;

                        windowCustomFullScreen = newsView.Activity.Window;
                        attrsCustomFullScreen = windowCustomFullScreen.Attributes;
                        // Leaving fullscreen takes these steps: clear the Fullscreen flag, make
                        // the status bar visible, re-add the system bar and layout flags, and on M
                        // and later set the status bar color.
                        windowCustomFullScreen.ClearFlags(WindowManagerFlags.Fullscreen);

                        if (view != null)
                            view.SystemUiVisibility = StatusBarVisibility.Visible;

                        attrsCustomFullScreen.Flags = WindowManagerFlags.DrawsSystemBarBackgrounds | WindowManagerFlags.SplitTouch | WindowManagerFlags.LayoutInsetDecor | WindowManagerFlags.LayoutInScreen;
                        windowCustomFullScreen.AddFlags(attrsCustomFullScreen.Flags);
                        windowCustomFullScreen.Attributes = attrsCustomFullScreen;

                        if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
                            windowCustomFullScreen.SetStatusBarColor(Color.ParseColor("#BF3E42"));

                        // The fullscreen container is removed from the decor view and the shared
                        // CommonFullscreenContainer reference is cleared. OnCustomViewHidden then
                        // tells the web content that fullscreen ended, and the orientation goes
                        // back to portrait.
                        var decor = (FrameLayout)newsView.Activity.Window.DecorView;
                        decor.RemoveView(CommonFullscreenContainer);
                        CommonFullscreenContainer = null;
                        view = null;
                        CommonCustomViewCallback.OnCustomViewHidden();
                        newsView.Activity.RequestedOrientation = orientation;
                    }
                    else
                    {
                        // Outside fullscreen, the news detail closes the same way as the notice
                        // detail, using the "NEWSVIEW" back stack name and the news header.
                        LayoutNavigation.BaseRemoveFragment(this, newsView);
                        SupportFragmentManager.PopBackStackImmediate("NEWSVIEW", (int)PopBackStackFlags.Inclusive);

                        newsactionBarSet();
                    }
                }
                else
                {
                    SupportFragmentManager.PopBackStackImmediate();
                    // 이전 화면으로 나가기
                    Intent backIntent = new Intent(this, typeof(MainTitleActivity));
                    backIntent.SetFlags(ActivityFlags.NoAnimation);
                    backIntent.AddFlags(ActivityFlags.NewTask);
                    StartActivity(backIntent);
                    OverridePendingTransition(Resource.Animation.left_in, Resource.Animation.right_out);
                    Finish();
                }
            }
            else
            {
                // 메뉴 닫기
                if (opacityFragment != null)
                {
                    // 메뉴 닫기
                    BackPressMenuClose(opacityFragment);
                }
                else
                {
                    // This branch covers Paper and a ViewType still at 0: it closes the menu if
                    // open, otherwise leaves to MainTitleActivity.
                    SupportFragmentManager.PopBackStackImmediate();
                    // 이전 화면으로 나가기
                    Intent backIntent = new Intent(this, typeof(MainTitleActivity));
                    backIntent.SetFlags(ActivityFlags.NoAnimation);
                    backIntent.AddFlags(ActivityFlags.NewTask);
                    StartActivity(backIntent);
                    OverridePendingTransition(Resource.Animation.left_in, Resource.Animation.right_out);
                    Finish();
                }
            }
        }

        // 액션바 셋팅
        public override void SetActionBar()
        {
            // Reads "TYPE" with the same Notice default as OnCreate and stores it in ViewType,
            // which OnBackPressed depends on.
            var newsType = this.Intent.GetIntExtra("TYPE", (int)WebNewsType.Notice);
            ViewType = newsType;

            SupportActionBar.SetDisplayShowCustomEnabled(true);
            // Each type gets its own header layout: Notice HeaderViewNew, News HeaderViewMain,
            // Paper HeaderViewPaper. Every layout must contain the menubtnnew and searchbtnnew ids
            // that are looked up next.
            switch (newsType)
            {
                case (int)WebNewsType.Notice:
                    SupportActionBar.SetCustomView(Resource.Layout.HeaderViewNew);
                    break;
                case (int)WebNewsType.News:
                    SupportActionBar.SetCustomView(Resource.Layout.HeaderViewMain);
                    break;
                case (int)WebNewsType.Paper:
                    SupportActionBar.SetCustomView(Resource.Layout.HeaderViewPaper);
                    break;
            }

            SupportActionBar.Elevation = 0;

            ImageButton menubtn = FindViewById<ImageButton>(Resource.Id.menubtnnew);
            ImageButton searchbtn = FindViewById<ImageButton>(Resource.Id.searchbtnnew);

            menubtn.Click += delegate
            {
                // 메뉴 클릭 했을때
                RunOnUiThread(() =>
                {
                    // Same MENUFRAG guard and OPACITY-then-MENUFRAG order as the header rebuild
                    // methods.
                    AndroidX.Fragment.App.Fragment menuFragment = SupportFragmentManager.FindFragmentByTag(@"MENUFRAG");
                    if (menuFragment == null)
                    {
                        // 백그라운드 메뉴fragment 띄우기
                        Bundle bundle = new Bundle();
                        bundle.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<OpacityFragment>(this, bundle, "OPACITY");
                        // 메뉴fragment 띄우기
                        Bundle bundle2 = new Bundle();
                        bundle2.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<MenuFragment>(this, bundle2, "MENUFRAG");
                    }
                });
            };

            searchbtn.Click += delegate
            {
                // 검색 클릭 했을때
                RunOnUiThread(() =>
                {
                    // 통합 설교 검색 화면으로 나가기
                    Intent INewsSearch = new Intent(this, typeof(TotalSermonSearchActivity));
                    // Leaves for the combined sermon search and finishes this screen.
                    StartActivity(INewsSearch);
                    OverridePendingTransition(Resource.Animation.left_in, Resource.Animation.right_out);
                    Finish();
                });
            };
        }

        public override void SetBottomMenuBar()
        {
            // The homebtn and mainView buttons both go to MainTitleActivity and finish this
            // screen.
            ImageButton mainbtn = FindViewById<ImageButton>(Resource.Id.homebtn);
            ImageButton togoBtn = FindViewById<ImageButton>(Resource.Id.mainView);
            ImageButton menuBtn = FindViewById<ImageButton>(Resource.Id.menuopen);
            ImageButton tobottomBtn = FindViewById<ImageButton>(Resource.Id.backgroundmain);

            mainbtn.Click += (sender, e) =>
            {
                // 홈으로 넘어가기
                Intent homeview = new Intent(this, typeof(MainTitleActivity));
                StartActivity(homeview);
                OverridePendingTransition(Resource.Animation.left_in, Resource.Animation.right_out);
                Finish();
            };

            togoBtn.Click += (sender, e) =>
            {
                // 홈으로 넘어가기
                Intent homeview = new Intent(this, typeof(MainTitleActivity));
                StartActivity(homeview);
                OverridePendingTransition(Resource.Animation.left_in, Resource.Animation.right_out);
                Finish();
            };

            menuBtn.Click += (sender, e) =>
            {
                // The bottom-bar menu adds OPACITY without a bundle and passes PAGETYPE "NEWS".
                // The header buttons pass "MAIN".
                AndroidX.Fragment.App.Fragment FindFragment = SupportFragmentManager.FindFragmentByTag(@"MENUFRAG");
                if (FindFragment == null)
                {
                    // 백그라운드 메뉴fragment 띄우기
                    LayoutNavigation.BaseFragmentMove<OpacityFragment>(this, "OPACITY");

                    Bundle bundle = new Bundle();
                    bundle.PutString("PAGETYPE", "NEWS");
                    // 메뉴fragment 띄우기
                    LayoutNavigation.BaseFragmentMove<MenuFragment>(this, bundle, "MENUFRAG");
                }
            };

            tobottomBtn.Click += (sender, e) =>
            {
                // Animates the WebView's scrollY from its current value to 0 over 500 ms, ending
                // at the top of the page.
                ObjectAnimator animation = ObjectAnimator.OfInt(CommonWebView, "scrollY", CommonWebView.ScrollY, 0);
                animation.SetDuration(500);//milliseconds
                animation.Start();
            };
        }
    }

    /// <summary>
    /// Routes link taps from the news list pages. It keeps the hosting activity so it can push
    /// fragments, start intents and show dialogs from it.
    /// </summary>
    public class NewsWebViewClient : WebViewClient
    {
        AndroidX.AppCompat.App.AppCompatActivity wActivity;

        public NewsWebViewClient(AndroidX.AppCompat.App.AppCompatActivity activity)
        {
            wActivity = activity;
        }

        [System.Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
        public override bool ShouldOverrideUrlLoading(WebView view, string urlEncode)
        {
            NetworkInfo currentNetworkInfo = Util.GetConnectionStatus(wActivity);
            var isConnected = currentNetworkInfo != null && currentNetworkInfo.IsConnected
                              ? true : false;

            // The URL is decoded first so the '^' separators and the values between them are
            // matched in plain form.
            string url = System.Web.HttpUtility.UrlDecode(urlEncode);

            // Substring checks run in order: NoticeView, then NewsView, then DATA. The text after
            // the first '^' must be an integer index. For example, ".../NoticeView^15" splits into
            // ["…/NoticeView", "15"] and opens the notice detail with Idx 15.
            if (url.Contains("NoticeView"))
            {
                string[] splitUrl = url.Split('^');

                Bundle bundle = new Bundle();
                bundle.PutInt("TYPE", (int)NewsViewFragment.Noticefile.Notice);
                bundle.PutInt("Idx", Convert.ToInt32(splitUrl[1]));

                // 프래그먼트 이동
                LayoutNavigation.BaseFragmentMove<NewsViewFragment>(wActivity, bundle, "NOTICEVIEW");

                return true;
            }
            else if (url.Contains("NewsView"))
            {
                // Same split as NoticeView, but the fragment is built with the News type and the
                // "NEWSVIEW" tag, so OnBackPressed's News branch can find it.
                string[] splitUrl = url.Split('^');

                Bundle bundle = new Bundle();
                bundle.PutInt("TYPE", (int)NewsViewFragment.Noticefile.News);
                bundle.PutInt("Idx", Convert.ToInt32(splitUrl[1]));

                // 프래그먼트 이동
                LayoutNavigation.BaseFragmentMove<NewsViewFragment>(wActivity, bundle, "NEWSVIEW");

                return true;
            }
            else if (url.Contains("DATA"))
            {
                // One dialog is built up front so both the no-viewer path and the exception path
                // can reuse it with different messages.
                AlertDialog.Builder alert = new AlertDialog.Builder(wActivity);
                AlertDialog alertdialog = alert.Create();
                alertdialog.SetTitle("경고");
                alertdialog.SetIcon(Android.Resource.Drawable.IcDialogAlert);
                alertdialog.SetButton("확인", (sender, e) => {
                });

                try
                {
                    // The text after the first '^' is parsed as a URI and sent as an
                    // "application/pdf" view intent. QueryIntentActivities checks that some app
                    // can handle it before StartActivity is called.
                    string[] splitUrl = url.Split('^');

                    Intent intent = new Intent(Intent.ActionView);
                    intent.SetDataAndType(Android.Net.Uri.Parse(splitUrl[1]), "application/pdf");
                    intent.SetFlags(ActivityFlags.ClearTop);

                    IList<Android.Content.PM.ResolveInfo> activities = wActivity.PackageManager.QueryIntentActivities(intent, Android.Content.PM.PackageInfoFlags.Activities);

                    if (activities.Count > 0)
                    {
                        wActivity.StartActivity(intent);
                        wActivity.OverridePendingTransition(Resource.Animation.fade_in_noalpha, Resource.Animation.fade_out_noalpha);
                    }
                    else
                    {
                        alertdialog.SetMessage("pdf파일을 실행 할 앱이 없습니다.");
                        alertdialog.Show();
                    }
                }
                catch (Exception)
                {
                    // Any exception from splitting, parsing or starting the viewer ends here and
                    // shows the error message.
                    alertdialog.SetMessage("pdf파일 실행 중 오류가 발생했습니다.");
                    alertdialog.Show();
                }

                return true;
            }

            // Every other URL is swallowed as well: returning true stops the WebView from loading
            // it.
            return true;
        }

        /// <summary>
        /// 웹에서 페이지 로딩이 끝났을때 호출 스피너 종료
        /// </summary>
        public override void OnPageFinished(WebView view, string url)
        {
            // Hides the spinner with Gone and shows webView2. Both views are looked up on the
            // activity by the ids that OnCreate set up.
            base.OnPageFinished(view, url);
            ProgressBar progressBar1 = wActivity.FindViewById<ProgressBar>(Resource.Id.progressBar3);
            progressBar1.Activated = false;
            progressBar1.Clickable = true;
            progressBar1.Visibility = ViewStates.Gone;
            WebView webView = wActivity.FindViewById<WebView>(Resource.Id.webView2);
            webView.Visibility = ViewStates.Visible;
        }
    }

    // 온라인 헌금 화면 액티비티
    [Activity(Label = "한빛공동체", Theme = "@style/MyTheme.Base", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class OnlineContributionActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Same WebView setup as NewsActivity, but the page is fixed, the client is
            // OnlineContributionWebViewClient and the chrome client is a plain WebChromeClient.
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.WebViewLayout);

            // 프로그래스바
            ProgressBar progressBar1 = FindViewById<ProgressBar>(Resource.Id.progressBar3);
            progressBar1.Activated = true;
            progressBar1.Clickable = true;
            progressBar1.Visibility = ViewStates.Visible;

            // 웹뷰
            CommonWebView = FindViewById<WebView>(Resource.Id.webView2);
            CommonWebView.Visibility = ViewStates.Invisible;
            CommonWebView.SetFitsSystemWindows(true);
            CommonWebView.Settings.CacheMode = CacheModes.NoCache;
            CommonWebView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);

            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Kitkat)
            {
                CommonWebView.SetLayerType(LayerType.Hardware, null);
            }
            else
            {
                CommonWebView.SetLayerType(LayerType.Software, null);
            }

            CommonWebView.Settings.JavaScriptEnabled = true;
            CommonWebView.Settings.SetPluginState(WebSettings.PluginState.OnDemand);
            CommonWebView.Settings.SetSupportMultipleWindows(false);
            CommonWebView.Settings.UseWideViewPort = false;
            CommonWebView.Settings.LoadWithOverviewMode = true;
            CommonWebView.Settings.SetAppCacheEnabled(true);
            CommonWebView.Settings.DomStorageEnabled = true;
            CommonWebView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);
            CommonWebView.SetWebViewClient(new OnlineContributionWebViewClient(this));
            CommonWebView.SetWebChromeClient(new WebChromeClient());

            // Loads the single contribution page under WebViewUrl. There is no "TYPE" switch here.
            CommonWebView.LoadUrl(Resources.GetString(Resource.String.WebViewUrl) + @"/Office/OnlineContribution.aspx");

            NetworkInfo currentNetworkInfo = Util.GetConnectionStatus(this);
            var isConnected = currentNetworkInfo != null && currentNetworkInfo.IsConnected
                              ? true : false;

            SetBottomMenuBar();
            BackPressClose();
        }

        // 액션바 셋팅
        public override void SetActionBar()
        {
            CommonAppCompat.SupportActionBar.SetDisplayShowCustomEnabled(true);
            // Uses the HeaderViewBack layout with its titletext set. The menu and search buttons
            // are wired the same way as in NewsActivity's header.
            CommonAppCompat.SupportActionBar.SetCustomView(Resource.Layout.HeaderViewBack);
            CommonAppCompat.SupportActionBar.Elevation = 0;

            ImageButton menubtn = FindViewById<ImageButton>(Resource.Id.menubtnnew);
            ImageButton searchbtn = FindViewById<ImageButton>(Resource.Id.searchbtnnew);
            TextView titleText = FindViewById<TextView>(Resource.Id.titletext);
            titleText.Text = "온라인 헌금";
            menubtn.Click += delegate
            {
                // 메뉴 클릭 했을때
                CommonAppCompat.RunOnUiThread(() =>
                {
                    AndroidX.Fragment.App.Fragment menuFragment = SupportFragmentManager.FindFragmentByTag(@"MENUFRAG");
                    if (menuFragment == null)
                    {
                        // 백그라운드 메뉴fragment 띄우기
                        Bundle bundle = new Bundle();
                        bundle.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<OpacityFragment>(this, bundle, "OPACITY");
                        // 메뉴fragment 띄우기
                        Bundle bundle2 = new Bundle();
                        bundle2.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<MenuFragment>(this, bundle2, "MENUFRAG");
                    }
                });

            };

            searchbtn.Click += delegate
            {
                // 검색 클릭 했을때
                CommonAppCompat.RunOnUiThread(() =>
                {
                    // 통합 설교 검색 화면으로 나가기
                    Intent INewsSearch = new Intent(this, typeof(TotalSermonSearchActivity));
                    StartActivity(INewsSearch);
                    OverridePendingTransition(Resource.Animation.left_in, Resource.Animation.right_out);
                    Finish();
                });
            };
        }

        /// <summary>
        /// Handles link taps on the contribution page. The one recognised action copies an account
        /// number to the clipboard.
        /// </summary>
        public class OnlineContributionWebViewClient : WebViewClient
        {
            AndroidX.AppCompat.App.AppCompatActivity wActivity;

            public OnlineContributionWebViewClient(AndroidX.AppCompat.App.AppCompatActivity activity)
            {
                wActivity = activity;
            }

            [System.Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
            public override bool ShouldOverrideUrlLoading(WebView view, string urlEncode)
            {
                NetworkInfo currentNetworkInfo = Util.GetConnectionStatus(wActivity);
                var isConnected = currentNetworkInfo != null && currentNetworkInfo.IsConnected
                                  ? true : false;

                // The link is decoded before matching so the '^'-separated values are plain text.
                string url = System.Web.HttpUtility.UrlDecode(urlEncode);

                // A link carrying the bank marker puts its last '^' segment on the clipboard. For
                // example, "…^MARKER^123-456" splits into [..., "MARKER", "123-456"], and
                // "123-456" is copied.
                if (url.Contains("^SHINHANBANK"))
                {
                    string[] copy = url.Split('^');

                    // 클립보드 서비스
                    if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
                    {
                        Android.Text.ClipboardManager clipboard = (Android.Text.ClipboardManager)wActivity.GetSystemService("clipboard");
                        clipboard.Text = copy[copy.Length - 1];
                    }
                    else
                    {
                        Android.Content.ClipboardManager clipboard = (Android.Content.ClipboardManager)wActivity.GetSystemService("clipboard");
                        clipboard.PrimaryClip = ClipData.NewPlainText("Copied Text", copy[copy.Length - 1]);
                    }

                    AlertDialog.Builder alert = new AlertDialog.Builder(wActivity);
                    AlertDialog alertdialog = alert.Create();
                    alertdialog.SetTitle("복사");
                    alertdialog.SetIcon(Android.Resource.Drawable.IcDialogInfo);
                    alertdialog.SetMessage("계좌번호가 복사 되었습니다.");
                    // The confirmation dialog cannot be dismissed by back or an outside tap, only
                    // by its OK button.
                    alertdialog.SetCancelable(false);

                    alertdialog.SetButton("확인", (sender, ev) => {
                    });
                    alertdialog.Show();

                    return true;
                }

                // Any other link is also consumed without loading.
                return true;
            }

            /// <summary>
            /// 웹에서 페이지 로딩이 끝났을때 호출 스피너 종료
            /// </summary>
            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);
                ProgressBar progressBar1 = wActivity.FindViewById<ProgressBar>(Resource.Id.progressBar3);
                progressBar1.Activated = false;
                progressBar1.Clickable = true;
                progressBar1.Visibility = ViewStates.Gone;

                // Uses the view argument directly, where the news client looks the WebView up by
                // id.
                view.Visibility = ViewStates.Visible;
            }
        }
    }

    /// <summary>
    /// 홈페이지 목록 화면 종류 1:공지사항 2:새소식 3:주보
    /// </summary>
    public enum WebNewsType
    {
        /// <summary>
        /// These values are the ints carried in the "TYPE" extra and stored in ViewType. 0 is not a
        /// member, and it is ViewType's value before SetActionBar runs.
        /// </summary>
        Notice = 1,
        News = 2,
        Paper = 3
    }
}
