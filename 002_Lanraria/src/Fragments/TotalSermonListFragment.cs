/*
 * Hosts one tab of a sermon list as a WebView page. NewInstance stores position, title and
 * category in Arguments, OnCreate reads them back, and OnCreateView sets up the WebView and loads
 * the page chosen by position. TotalSermonListWebViewClient decides what each link click does: it
 * opens native fragments for sermon and series pages, runs custom mediajavascript links, and owns
 * the MediaPlayer used for audio, which the fragment releases in OnDestroy.
 * TotalSermonListWebChromeClient moves page video into a black full-window holder in landscape and
 * restores portrait when it closes.
 */
using System;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Lanraria.CommonCodes;
using AndroidX.Fragment.App;
using Android.Graphics;
using Android.Runtime;
using Android.Content;
using Android.Webkit;
using Android.Animation;
using System.Timers;
using AndroidX.Core.View;
using Lanraria.Activitys;
using AndroidX.Core.Widget;
using Android.Database;
using AndroidX.AppCompat.App;

namespace Lanraria.Fragments
{
    public class TotalSermonListFragment : BaseFragment
    {
        private int position;
        private string Category = string.Empty;
        private TotalSermonListWebViewClient totalSermonListWebViewClient;
        /// <summary>
        /// tabTitle and tabIndex are static, so all instances share them, and each new tab
        /// overwrites them with its own values.
        /// </summary>
        private static string tabTitle;
        private static int tabIndex;
        /// <summary>
        /// Each tab keeps its WebView in its own field; building the view for tabs 1 to 8 also sets
        /// sermonWebView to null in this instance.
        /// </summary>
        public WebView sermonWebView;
        public WebView seriesWebView;
        public WebView bibleWebView;
        public WebView sortSermonWebView;
        public WebView seminarWebView;
        public WebView employeeWebView;
        public WebView subWebView;
        public WebView outsideWebView;

        /// <summary>
        /// The keys "position", "tabtitle" and "category" must match the ones read in OnCreate; the
        /// values survive recreation because they live in Arguments.
        /// </summary>
        public static TotalSermonListFragment NewInstance(int position, string title, string category)
        {
            TotalSermonListFragment fragment = new TotalSermonListFragment();
            Bundle bundle = new Bundle();
            bundle.PutInt("position", position);
            bundle.PutString("tabtitle", title);
            bundle.PutString("category", category);
            fragment.Arguments = bundle;
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Arguments must already be set, as NewInstance does; a fragment built with the bare
            // constructor has null Arguments and fails here.
            position = Arguments.GetInt("position");
            tabTitle = Arguments.GetString("tabtitle");
            Category = Arguments.GetString("category");
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // CommonView and CommonWebView are assigned first, because SetBottomMenuBar and the
            // base class work through them.
            View view = inflater.Inflate(Resource.Layout.FragmentTotalSermonList, container, false);
            CommonView = view;
            view.Clickable = true;

            // The loading bar is hidden and made inert; the end of each page load is signalled to
            // the host activity by OnPageFinished instead.
            ProgressBar loadingProg = view.FindViewById<ProgressBar>(Resource.Id.loadingProgLayout);
            loadingProg.Activated = false;
            loadingProg.Clickable = false;
            loadingProg.Visibility = ViewStates.Gone;

            #region ■ WebView 세팅 ■
            WebView webview = view.FindViewById<WebView>(Resource.Id.tabpageLayoutWebView);
            CommonWebView = webview;
            webview.Visibility = ViewStates.Visible;
            webview.SetFitsSystemWindows(true);
            webview.Settings.CacheMode = CacheModes.NoCache;
            webview.Settings.SetRenderPriority(WebSettings.RenderPriority.High);

            // Uses a hardware layer on KitKat and later and a software layer below that.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                webview.SetLayerType(LayerType.Hardware, null);
            }
            else
            {
                webview.SetLayerType(LayerType.Software, null);
            }
            webview.Settings.JavaScriptEnabled = true;
            webview.Settings.JavaScriptCanOpenWindowsAutomatically = true;
            webview.Settings.SetSupportMultipleWindows(false);
            webview.Settings.UseWideViewPort = false;
            webview.Settings.LoadWithOverviewMode = true;
            webview.Settings.SetAppCacheEnabled(true);
            webview.Settings.DomStorageEnabled = true;
            webview.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);

            webview.Settings.LightTouchEnabled = true;
            webview.Settings.SetPluginState(WebSettings.PluginState.OnDemand);
            webview.Settings.AllowContentAccess = true;
            webview.Settings.AllowFileAccess = true;
            webview.Settings.AllowFileAccessFromFileURLs = true;
            webview.Settings.AllowUniversalAccessFromFileURLs = true;
            // The client is kept in a field so that OnDestroy can release its audio player.
            webview.SetWebViewClient(totalSermonListWebViewClient = new TotalSermonListWebViewClient(CommonAppcompat));
            webview.SetWebChromeClient(new TotalSermonListWebChromeClient(CommonAppcompat));

            // 웹로드
            switch (position)
            {
                // Positions 0 to 8 each load one list page and record their view and tabIndex; any
                // other value loads nothing. Only tab 0 uses Category: an empty value defaults to
                // Category=1, otherwise the given code is appended to the URL.
                case 0:
                    if (string.IsNullOrEmpty(Category))
                        webview.LoadUrl(Resources.GetString(Resource.String.Url) + "/Sermon/SermonList.aspx?Category=1");
                    else
                        webview.LoadUrl(Resources.GetString(Resource.String.Url) + "/Sermon/SermonList.aspx?Category=" + Category);

                    // Category is cleared after use, so if this view is built again without a new
                    // OnCreate, tab 0 falls back to Category=1.
                    Category = string.Empty;

                    sermonWebView = webview;
                    tabIndex = 0;
                    break;
                case 1:
                    webview.LoadUrl(Resources.GetString(Resource.String.Url) + "/Sermon/SeriesList.aspx?Category=1");

                    seriesWebView = webview;
                    sermonWebView = null;
                    tabIndex = 1;
                    break;
                case 2:
                    webview.LoadUrl(Resources.GetString(Resource.String.Url) + "/Sermon/BibleClassList.aspx");

                    bibleWebView = webview;
                    sermonWebView = null;
                    tabIndex = 2;
                    break;
                case 3:
                    webview.LoadUrl(Resources.GetString(Resource.String.Url) + "/Sermon/SeriesList.aspx?Category=5");

                    sortSermonWebView = webview;
                    sermonWebView = null;
                    tabIndex = 3;
                    break;
                case 4:
                    webview.LoadUrl(Resources.GetString(Resource.String.Url) + "/Sermon/SeriesList.aspx?Category=7");

                    seminarWebView = webview;
                    sermonWebView = null;
                    tabIndex = 4;
                    break;
                case 5:
                    webview.LoadUrl(Resources.GetString(Resource.String.Url) + "/Sermon/SermonList.aspx?Category=2");

                    seminarWebView = webview;
                    sermonWebView = null;
                    tabIndex = 5;
                    break;
                case 6:
                    webview.LoadUrl(Resources.GetString(Resource.String.Url) + "/Sermon/SeriesList.aspx?Category=6");

                    employeeWebView = webview;
                    sermonWebView = null;
                    tabIndex = 6;
                    break;
                case 7:
                    webview.LoadUrl(Resources.GetString(Resource.String.Url) + "/Sermon/SeriesList.aspx?Category=4");

                    subWebView = webview;
                    sermonWebView = null;
                    tabIndex = 7;
                    break;
                case 8:
                    webview.LoadUrl(Resources.GetString(Resource.String.Url) + "/Sermon/SeriesList.aspx?Category=3");

                    outsideWebView = webview;
                    sermonWebView = null;
                    tabIndex = 8;
                    break;
            }
            #endregion

            ViewCompat.SetElevation(view, 50f);

            // Bottom-bar handlers are attached to the view just inflated, so each new view gets
            // its own set.
            SetBottomMenuBar();

            return view;
        }

        /// <summary>
        /// The client is null if OnCreateView never ran, which is why it is checked before the
        /// player is released.
        /// </summary>
        public override void OnDestroy()
        {
            // 화면을 떠나면 재생중인 오디오를 해제...
            if (totalSermonListWebViewClient != null)
                totalSermonListWebViewClient.ReleaseMediaPlayer();
            base.OnDestroy();
        }

        public override void SetActionBar()
        {
            // Replaces the action bar with the ActionbarNone layout, hides the count button, and
            // wires the menu and search buttons from that layout.
            CommonAppcompat.SupportActionBar.SetDisplayShowCustomEnabled(true);
            CommonAppcompat.SupportActionBar.SetCustomView(Resource.Layout.ActionbarNone);
            CommonAppcompat.SupportActionBar.Elevation = 0;

            ImageButton imgMenu = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.imgBtnMenu);
            ImageButton imgCount = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.imgBtnCount);
            ImageButton imgSearch = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.imgBtnSearch);

            imgCount.Visibility = ViewStates.Gone;
            imgMenu.Click += delegate
            {
                CommonAppcompat.RunOnUiThread(() =>
                {
                    // The "MENUFRAG" tag check stops a second menu from opening while one is
                    // shown. If none is shown, the opacity fragment is moved in first and then the
                    // menu, both with PAGETYPE "MAIN".
                    var tagFragment = CommonAppcompat.SupportFragmentManager.FindFragmentByTag("MENUFRAG");

                    if (tagFragment == null)
                    {
                        Bundle OpacityBundle = new Bundle();
                        OpacityBundle.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<OpacityFragment>(CommonAppcompat, OpacityBundle, "OPACITY");

                        Bundle bundle = new Bundle();
                        bundle.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<Fragments.MenuFragment>(CommonAppcompat, bundle, "MENUFRAG");
                    }
                });
            };

            imgSearch.Click += delegate
            {
                CommonAppcompat.RunOnUiThread(() =>
                {
                    // Search replaces this activity: the search activity starts and the current
                    // one finishes, so Back does not return here.
                    Intent intent = new Intent(CommonAppcompat, typeof(TotalSermonSearchActivity));
                    CommonAppcompat.StartActivity(intent);
                    CommonAppcompat.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    CommonAppcompat.Finish();
                });
            };
        }

        /// <summary>
        /// 하단메뉴바 세팅...
        /// </summary>
        public override void SetBottomMenuBar()
        {
            // The buttons are looked up in CommonView, so OnCreateView must have set it before
            // this runs.
            ImageButton imgBtnPrayer = CommonView.FindViewById<ImageButton>(Resource.Id.imgBtnPrayer);          // 기도
            ImageButton imgBtnBible = CommonView.FindViewById<ImageButton>(Resource.Id.imgBtnBible);            // 성경
            ImageButton imgBtnAlarm = CommonView.FindViewById<ImageButton>(Resource.Id.imgBtnAlarm);            // 알림
            ImageButton imgBtnUpArrow = CommonView.FindViewById<ImageButton>(Resource.Id.imgBtnUpArrow);        // 상단이동 버튼

            // The Prayer and Bible buttons both open MainTitleActivity and finish the current
            // activity.
            imgBtnPrayer.Click += (s, e) =>
            {
                Intent intent = new Intent(CommonAppcompat, typeof(MainTitleActivity));
                CommonAppcompat.StartActivity(intent);

                CommonAppcompat.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                CommonAppcompat.Finish();
            };

            imgBtnBible.Click += (s, e) =>
            {
                Intent intent = new Intent(CommonAppcompat, typeof(MainTitleActivity));
                CommonAppcompat.StartActivity(intent);

                CommonAppcompat.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                CommonAppcompat.Finish();
            };

            // Opens the same opacity-and-menu pair as the action-bar menu button, but the opacity
            // fragment gets no bundle and the menu gets PAGETYPE "SERMON".
            imgBtnAlarm.Click += delegate
            {
                CommonAppcompat.RunOnUiThread(() => {
                    var tagFragment = CommonAppcompat.SupportFragmentManager.FindFragmentByTag("MENUFRAG");

                    if (tagFragment == null)
                    {
                         LayoutNavigation.BaseFragmentMove<OpacityFragment>(CommonAppcompat, "OPACITY");

                        Bundle bundle = new Bundle();
                        bundle.PutString("PAGETYPE", "SERMON");
                        LayoutNavigation.BaseFragmentMove<Fragments.MenuFragment>(CommonAppcompat, bundle, "MENUFRAG");
                    }
                });
            };

            imgBtnUpArrow.Click += (s, e) =>
            {
                // Animates CommonView's scrollY from its current value to 0 over 500 ms; a view
                // scrolled to 1200 reaches the top in half a second.
                ObjectAnimator animator = ObjectAnimator.OfInt(CommonView, "scrollY", new int[] { CommonView.ScrollY, 0 });
                animator.SetDuration(500); // ms 기준
                animator.Start();                
            };
        }
    }

    /// <summary>
    /// Holds the audio state for one tab. mediaPlayer is created on the first MediaPlayer Start
    /// link, AudioUrl remembers which source it plays, and mediaPrepared tells whether Start can be
    /// called directly.
    /// </summary>
    public class TotalSermonListWebViewClient : WebViewClient
    {
        private AppCompatActivity wActivity;
        private Android.Media.MediaPlayer mediaPlayer = null;
        private string AudioUrl = string.Empty;
        private bool mediaPrepared = false;

        public TotalSermonListWebViewClient(AppCompatActivity activity)
        {
            wActivity = activity;
        }

        [Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
        public override bool ShouldOverrideUrlLoading(WebView view, string urlEncode)
        {
            #region ♣ ShouldOverrideUrlLoading
            #region ▶ 네트워크 연결 유무 조회 후 FALSE 시 LTE/WiFi 연결하라는 메세지 노출...
            // With no connection a toast is shown and true is returned, so the WebView does not
            // follow the link.
            Android.Net.NetworkInfo networkStatus = Util.GetConnectionStatus(wActivity);
            bool isOnline = (networkStatus != null && networkStatus.IsConnected);
            if (!isOnline)
            {
                Toast.MakeText(wActivity, "LTE / Wi-fi 연결이 필요합니다", ToastLength.Short).Show();
                return true;
            }
            #endregion

            // The URL is decoded once, so every Contains check and the '^' split below see plain
            // characters.
            string url = System.Web.HttpUtility.UrlDecode(urlEncode);

            // 오디오 종료 될 경우 미디어 플레이어를 다시 시작 할 수 있도록 Stop을 시켜줌...
            if (!url.Contains("MediaPlayer"))
            {
                // This runs before any branch, so opening a sermon, sharing or changing the list
                // also releases the player.
                ReleaseMediaPlayer();
            }

            // Links that contain "http" but not "intent:" are tested against the checks below in
            // order, and the first match wins. For example, a SermonView link that carries SHARE^
            // skips the first branch and reaches the share branch.
            if (url.Contains("http") && !url.Contains("intent:"))
            {
                #region 5-9 ■ SermonViewFragment
                if (url.Contains("SermonView.aspx") && !url.Contains("SHARE^"))
                {
                    wActivity.RunOnUiThread(() =>
                    {
                        // The page's MediaClose script runs before the sermon view fragment opens,
                        // with TYPE "SERMON" and the full URL as Path.
                        view.EvaluateJavascript("javascript:MediaClose();", null);
                        Bundle bundle = new Bundle();
                        bundle.PutString("TYPE", "SERMON");
                        bundle.PutString("Path", url);
                        LayoutNavigation.BaseFragmentMove<SermonViewFragment>(wActivity, bundle, "SERMONVIEW");
                    });
                    return true;
                }
                #endregion

                #region 고유 자바스크립트 명령어 호출...
                if (url.Contains("mediajavascript:"))
                {
                    // Swapping the word turns the link into a script that runs in the page; for
                    // example, "mediajavascript:f()" runs "javascript:f()".
                    view.EvaluateJavascript(url.Replace("mediajavascript", "javascript"), null);
                    return true;
                }
                #endregion

                #region 영상 공유하기....
                if (url.Contains("SHARE^"))
                {
                    wActivity.RunOnUiThread(() =>
                    {
                        Util.ShareLink(wActivity, url);
                    });
                    return true;
                }
                #endregion

                #region ■ 설교영상 TAB에서 분류코드 선택할 경우...
                if (url.Contains("Sermon/SermonList.aspx?Category="))
                {
                    // Category links reload this same WebView instead of opening a fragment.
                    view.LoadUrl(url);

                    return true;
                }
                #endregion

                #region ■ 시리즈 리스트 내 시리즈 클릭할 경우 (연관시리즈도 포함)...
                if (url.Contains("SermonList.aspx?Seq="))
                {
                    wActivity.RunOnUiThread(() =>
                    {
                        Bundle bundle = new Bundle();
                        bundle.PutString("Path", url);
                        LayoutNavigation.BaseFragmentMove<SeriesSermonListFragment>(wActivity, bundle, "SERIESSERMONLIST");
                    });
                    return true;
                }
                #endregion

                #region 설교영상 MediaPlayer 처리...
                if (url.Contains("MediaPlayer"))
                {
                    // The link is split on '^': index 1 is the action, index 2 the audio source
                    // and index 3 a script run afterwards. For example,
                    // "…MediaPlayer^Start^a.mp3^javascript:f()" gives "Start", "a.mp3" and
                    // "javascript:f()". Indexes up to 3 are read with no length check, so the link
                    // must carry all four parts.
                    string[] sMediaPlayer = url.Split('^');
                    if (sMediaPlayer[1] == "Start")
                    {
                        // 다른 오디오를 재생하면 이전 플레이어를 해제...
                        if (!string.IsNullOrEmpty(sMediaPlayer[2]) && sMediaPlayer[2] != AudioUrl)
                            ReleaseMediaPlayer();
                        // An empty source keeps the previous AudioUrl, so a Start link without a
                        // source plays the last audio again.
                        if (!string.IsNullOrEmpty(sMediaPlayer[2]))
                            AudioUrl = sMediaPlayer[2];

                        if (mediaPlayer == null)
                        {
                            // A new player is built only after a release has left the field null;
                            // mediaPrepared is reset so that Start waits for preparation.
                            mediaPlayer = new Android.Media.MediaPlayer();
                            mediaPrepared = false;
                            // 끝까지 재생하거나 오류가 나면 해제하여 다시 재생할 때 새로 준비...
                            mediaPlayer.Completion += delegate (object sender, EventArgs args)
                            {
                                // After playback ends the player is stopped and released, so the
                                // next Start builds and prepares a fresh one.
                                mediaPlayer.Stop();
                                ReleaseMediaPlayer();
                            };
                            mediaPlayer.Error += delegate (object sender, Android.Media.MediaPlayer.ErrorEventArgs args)
                            {
                                ReleaseMediaPlayer();
                            };
                            mediaPlayer.Prepared += delegate (object sender, EventArgs args)
                            {
                                // Playback begins only once preparation completes; the flag lets
                                // later Start links resume the player directly.
                                mediaPrepared = true;
                                mediaPlayer.Start();
                            };
                            mediaPlayer.SetAudioStreamType(Android.Media.Stream.Music);
                            mediaPlayer.SetScreenOnWhilePlaying(true);
                            mediaPlayer.SetWakeMode(wActivity, WakeLockFlags.Partial);
                            mediaPlayer.SetDataSource(AudioUrl);
                            // 네트워크 버퍼링이 UI 스레드를 막지 않도록 비동기로 준비...
                            mediaPlayer.PrepareAsync();
                        }
                        else if (mediaPrepared)
                            mediaPlayer.Start();
                        // The page script runs whether playback started, resumed or is still
                        // preparing. A Start while preparing does nothing more, because Prepared
                        // will start playback.
                        view.EvaluateJavascript(sMediaPlayer[3], null);
                    }
                    else if (sMediaPlayer[1] == "Pause")
                    {
                        // The player is paused only if it is playing, and the page script still
                        // runs.
                        if (mediaPlayer != null && mediaPlayer.IsPlaying)
                            mediaPlayer.Pause();
                        view.EvaluateJavascript(sMediaPlayer[3], null);
                    }
                }
                #endregion
            }
            else if (url.Contains("mediajavascript:"))
                view.EvaluateJavascript(url.Replace("mediajavascript", "javascript"), null);

            // Every path returns true, so the WebView never navigates by itself; non-http links
            // other than mediajavascript are dropped.
            return true;
            #endregion
        }

        /// <summary>
        /// The host must be a TotalSermonListActivity, or the cast throws; progressOFF is called
        /// after each page finishes loading.
        /// </summary>
        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);

            ((TotalSermonListActivity)wActivity).progressOFF();
        }

        /// <summary>
        /// 오디오 플레이어를 멈추고 해제...
        /// </summary>
        public void ReleaseMediaPlayer()
        {
            // The field is passed by ref, so the helper can change the field itself.
            Util.ReleaseMediaPlayer(ref mediaPlayer);
        }
    }

    /// <summary>
    /// Shows page video full screen. The view passed to OnShowCustomView is wrapped in a holder
    /// laid over the window's decor view, and OnHideCustomView removes it and restores the window.
    /// </summary>
    public class TotalSermonListWebChromeClient : WebChromeClient
    {
        private AppCompatActivity mActivity;
        private Android.Views.View mCustomView;
        private Android.Webkit.WebChromeClient.ICustomViewCallback mCustomViewCallback;

        private Android.Content.PM.ScreenOrientation mOriginalOrientation;
        private Android.Widget.FrameLayout mFullscreenContainer;
        /// <summary>
        /// One shared set of match-parent params sizes both the video view inside the holder and
        /// the holder inside the decor view.
        /// </summary>
        private static FrameLayout.LayoutParams COVER_SCREEN_PARAMS = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

        // 생성자 
        public TotalSermonListWebChromeClient(AppCompatActivity activity)
        {
            mActivity = activity;
        }

        public override void OnShowCustomView(Android.Views.View view, ICustomViewCallback callback)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.IceCreamSandwich)
            {
                // A second show request while one view is already shown is declined at once
                // through its callback.
                if (mCustomView != null)
                {
                    callback.OnCustomViewHidden();
                    return;
                }
                // The orientation restored on hide is fixed to Portrait, not read from the
                // activity.
                mOriginalOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                FrameLayout decorView = (FrameLayout)mActivity.Window.DecorView;
                // The video view is put into a new black holder, and the holder is added on top of
                // the decor view so it covers the whole window.
                mFullscreenContainer = new TotalSermonListFullscreenHolder(mActivity.ApplicationContext);
                mFullscreenContainer.AddView(view, COVER_SCREEN_PARAMS);
                decorView.AddView(mFullscreenContainer, COVER_SCREEN_PARAMS);
                mCustomView = view;
                setFullscreen(true);
                mCustomViewCallback = callback;
                // Landscape is forced while the video is shown.
                mActivity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
            }
            // The base method runs after the setup, or alone on versions below IceCreamSandwich.
            base.OnShowCustomView(view, callback);
        }

        public override void OnHideCustomView()
        {
            if (mCustomView == null)
            {
                return;
            }
            // setFullscreen(false) runs before mCustomView is cleared, so it can still make the
            // system UI visible on the video view.
            setFullscreen(false);
            FrameLayout decorView = (FrameLayout)mActivity.Window.DecorView;
            decorView.RemoveView(mFullscreenContainer);
            mFullscreenContainer = null;
            mCustomView = null;
            // The callback tells the WebView that the full-screen view has closed; the activity
            // then returns to the saved Portrait orientation.
            mCustomViewCallback.OnCustomViewHidden();
            mActivity.RequestedOrientation = mOriginalOrientation;
        }

        private void setFullscreen(bool enabled)
        {
            Window win = mActivity.Window;
            WindowManagerLayoutParams winParams = win.Attributes;
            // Turning fullscreen on only adds the Fullscreen flag to the window attributes.
            if (enabled)
            {
                winParams.Flags |= WindowManagerFlags.Fullscreen;
                win.Attributes = winParams;
            }
            else
            {
                win.ClearFlags(WindowManagerFlags.Fullscreen);
                if (mCustomView != null)
                {
                    mCustomView.SystemUiVisibility = StatusBarVisibility.Visible;
                }
                // The window flags are replaced by these four flags rather than restored to their
                // earlier set, and then added to the window.
                winParams.Flags = WindowManagerFlags.DrawsSystemBarBackgrounds | WindowManagerFlags.SplitTouch | WindowManagerFlags.LayoutInsetDecor | WindowManagerFlags.LayoutInScreen;
                win.AddFlags(winParams.Flags);
                win.Attributes = winParams;
                if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                {
                    // On Android M and later the status bar colour is also set.
                    win.SetStatusBarColor(Color.ParseColor("#BF3E42"));
                }
            }
        }
    }

    /// <summary>
    /// Black backdrop that holds the full-screen video.
    /// </summary>
    public class TotalSermonListFullscreenHolder : FrameLayout
    {
        public TotalSermonListFullscreenHolder(Context context) : base(context)
        {
            SetBackgroundColor(Color.Black);
        }

        public override bool OnTouchEvent(MotionEvent evt)
        {
            // Touches that reach the holder itself are consumed, so they do not pass to the page
            // beneath.
            return true;
        }
    }
}
