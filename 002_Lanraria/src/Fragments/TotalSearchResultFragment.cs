/*
 * Shows one category tab of the sermon search results as a web page. NewInstance stores a tab
 * position and a query string in the fragment arguments, OnCreate reads them back, and
 * OnCreateView appends the query string to a results address chosen by position and loads it.
 * TotalSearchResultWebViewClient intercepts each link the page follows and turns it into app
 * navigation, sharing, inline script or audio playback through a single MediaPlayer it owns. The
 * fragment keeps a reference to that client so OnDestroy can release the player.
 * TotalSearchResultWebChromeClient moves page video into a full-screen landscape holder and back.
 */
using Android;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using System;
using System.Linq;
using System.Text;
using Lanraria.Activitys;
using Lanraria.CommonCodes;
using static Android.Views.ViewGroup;

/// <summary>
///  Description    : 말씀탭-> 통합검색 -> 결과 보기 화면 webview 띄우기
/// </summary>
namespace Lanraria.Fragments
{
    public class TotalSearchResultFragment : BaseFragment
    {
        private int position; // view의 페이지 순번
        private string parameters; //뷰페이저 order_TOTAL 에서 넘어온 파라미터
        private TotalSearchResultWebViewClient totalSearchResultWebViewClient; //음성 재생을 맡은 WebViewClient

        /// <summary>
        /// parameters is appended verbatim after an '&amp;' in the loaded address, so it is
        /// expected in query form such as a=1&amp;b=2.
        /// </summary>
        public static TotalSearchResultFragment NewInstance(int position, string parameters)
        {
            TotalSearchResultFragment searchResult = new TotalSearchResultFragment();

            Bundle args = new Bundle();
            args.PutInt("position", position);
            args.PutString("parameters", parameters);
            searchResult.Arguments = args;
            return searchResult;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            position = Arguments.GetInt("position");
            // A missing key gives null, which the interpolated URL renders as nothing, leaving the
            // address ending in a bare '&'.
            parameters = Arguments.GetString("parameters");
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View mContent = inflater.Inflate(Resource.Layout.Fragment_TotalSearchResult, container, false);
            this.CommonView = mContent;
            mContent.Clickable = true;
            // Hidden and made inert; loading progress is switched off through
            // TotalSearchResultActivity.progressOFF when a page finishes.
            ProgressBar progressBar = mContent.FindViewById<ProgressBar>(Resource.Id.pb_main);
            progressBar.Activated = false;
            progressBar.Clickable = false;
            progressBar.Visibility = ViewStates.Gone;
            var webView = mContent.FindViewById<WebView>(Resource.Id.webView);
            CommonWebView = webView;
            webView.Visibility = ViewStates.Visible;
            webView.SetFitsSystemWindows(true);
            webView.Settings.CacheMode = CacheModes.NoCache;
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
            webView.Settings.JavaScriptCanOpenWindowsAutomatically = true;
            webView.Settings.SetSupportMultipleWindows(false);
            webView.Settings.UseWideViewPort = false;
            webView.Settings.LoadWithOverviewMode = true;
            webView.Settings.SetAppCacheEnabled(true);
            webView.Settings.DomStorageEnabled = true;
            webView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);
            webView.Settings.LightTouchEnabled = true;
            webView.Settings.SetPluginState(WebSettings.PluginState.OnDemand);
            webView.Settings.AllowContentAccess = true;
            webView.Settings.AllowFileAccess = true;
            webView.Settings.AllowFileAccessFromFileURLs = true;
            webView.Settings.AllowUniversalAccessFromFileURLs = true;

            // 파라미터
            var param = parameters;
            string reSeq = string.Empty;
            string curPage = string.Empty;
            string vid = string.Empty;
            string audioUrl = string.Empty;
            string title = string.Empty;
            string category = string.Empty;
            string thumUrl = string.Empty;
            string thumProno = string.Empty;
            string Stype = string.Format("Stype={0}", "D"); // 검색 결괴 화면은 다운로드 버튼을 보냐고 안보여준다

            string jsCommand = string.Empty;

            // The assignment inside the call keeps the client in a field for OnDestroy. The client
            // casts the activity to TotalSearchResultActivity, so this fragment must be hosted by
            // that activity.
            webView.SetWebViewClient(totalSearchResultWebViewClient = new TotalSearchResultWebViewClient(CommonAppcompat));
            webView.SetWebChromeClient(new TotalSearchResultWebChromeClient(CommonAppcompat));
            // Position 0 uses Scategory N, position 2 uses B, and positions 1, 3, 4, 5, 6, 7, 8
            // use S with CategoryCode 1, 5, 7, 2, 6, 4, 3. E.g. position 5 with parameters "q=x"
            // loads SermonTotalResult.aspx?Scategory=S&CategoryCode=2&q=x. Other positions load
            // nothing.
            switch (position)
            {
                case 0:
                    webView.LoadUrl($"{Resources.GetString(Resource.String.Domain)}/Sermon/SermonTotalResult.aspx?Scategory=N&{param}");
                    break;
                case 1:
                    webView.LoadUrl($"{Resources.GetString(Resource.String.Domain)}/Sermon/SermonTotalResult.aspx?Scategory=S&CategoryCode=1&{param}");
                    break;
                case 2:
                    webView.LoadUrl($"{Resources.GetString(Resource.String.Domain)}/Sermon/SermonTotalResult.aspx?Scategory=B&{param}");
                    break;
                case 3:
                    webView.LoadUrl($"{Resources.GetString(Resource.String.Domain)}/Sermon/SermonTotalResult.aspx?Scategory=S&CategoryCode=5&{param}");
                    break;
                case 4:
                    webView.LoadUrl($"{Resources.GetString(Resource.String.Domain)}/Sermon/SermonTotalResult.aspx?Scategory=S&CategoryCode=7&{param}");
                    break;
                case 5:
                    webView.LoadUrl($"{Resources.GetString(Resource.String.Domain)}/Sermon/SermonTotalResult.aspx?Scategory=S&CategoryCode=2&{param}");
                    break;
                case 6:
                    webView.LoadUrl($"{Resources.GetString(Resource.String.Domain)}/Sermon/SermonTotalResult.aspx?Scategory=S&CategoryCode=6&{param}");
                    break;
                case 7:
                    webView.LoadUrl($"{Resources.GetString(Resource.String.Domain)}/Sermon/SermonTotalResult.aspx?Scategory=S&CategoryCode=4&{param}");
                    break;
                case 8:
                    webView.LoadUrl($"{Resources.GetString(Resource.String.Domain)}/Sermon/SermonTotalResult.aspx?Scategory=S&CategoryCode=3&{param}");
                    break;
                default:
                    break;
            }

            ViewCompat.SetElevation(mContent, 50);
            //하단 메뉴바의 이미지 버튼 셋팅
            SetBottomMenuBar();

            return mContent;
        }

        /// <summary>
        /// The null check covers a fragment destroyed before OnCreateView assigned the client;
        /// releasing happens before the base call tears the fragment down.
        /// </summary>
        public override void OnDestroy()
        {
            // 화면을 떠나면 재생중인 음성을 해제한다.
            if (totalSearchResultWebViewClient != null)
                totalSearchResultWebViewClient.ReleaseMediaPlayer();
            base.OnDestroy();
        }

        /// <summary>
        /// 하단 메뉴바의 이미지 버튼 셋팅
        /// </summary>
        public override void SetBottomMenuBar()
        {
            // Same four buttons and actions as the QT fragment's bottom bar; only the PAGETYPE
            // sent to MenuFragment differs (RESULT).
            ImageButton btn_logo = CommonView.FindViewById<ImageButton>(Resource.Id.imgBtn_logo);
            ImageButton btn_logo2 = CommonView.FindViewById<ImageButton>(Resource.Id.imgBtn_logo2);
            ImageButton btn_menu = CommonView.FindViewById<ImageButton>(Resource.Id.imgBtn_menu);
            ImageButton btn_top = CommonView.FindViewById<ImageButton>(Resource.Id.imgBtn_top);
            //Logo 클릭
            btn_logo.Click += (send, eve) =>
            {
                var intent = new Intent(CommonAppcompat, typeof(MainTitleActivity));
                CommonAppcompat.StartActivity(intent);
                CommonAppcompat.OverridePendingTransition(Resource.Animation.null_animation, Resource.Animation.fadeout);
                CommonAppcompat.Finish();
            };
            //Logo2 클릭
            btn_logo2.Click += (send, eve) =>
            {
                var intent = new Intent(CommonAppcompat, typeof(MainTitleActivity));
                CommonAppcompat.StartActivity(intent);
                CommonAppcompat.OverridePendingTransition(Resource.Animation.null_animation, Resource.Animation.fadeout);
                CommonAppcompat.Finish();
            };
            //메뉴 버튼 클릭
            btn_menu.Click += (send, eve) =>
            {
                CommonAppcompat.RunOnUiThread(() =>
                {
                    // Opens the menu only when no MENUFRAG is present, with OpacityFragment moved
                    // in before MenuFragment.
                    var fragment = CommonAppcompat.SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                    if (fragment == null)
                    {
                        CommonCodes.LayoutNavigation.BaseFragmentMove<OpacityFragment>(CommonAppcompat, "OPACITY");
                        Bundle bundle = new Bundle();
                        bundle.PutString("PAGETYPE", "RESULT");
                        CommonCodes.LayoutNavigation.BaseFragmentMove<MenuFragment>(CommonAppcompat, bundle, "MENUFRAG");
                    }
                });
            };
            //Top 버튼 클릭
            btn_top.Click += (send, eve) =>
            {
                // Scrolls the WebView back to 0 over 500 ms from wherever it is.
                var objectAni = ObjectAnimator.OfInt(CommonWebView, "scrollY", CommonWebView.ScrollY, 0);
                objectAni.SetDuration(500);
                objectAni.Start();
            };
        }
    }

    #region <<<-- Class: WebViewClient, WebChromeClient, FullscreenHolder Class -->>>
    /// <summary>
    /// 통합검색 결과 webview의 링크 클릭 처리 (말씀 보기, 시리즈 목록, 공유, 음성 재생)
    /// </summary>
    public class TotalSearchResultWebViewClient : WebViewClient
    {
        /// <summary>
        /// Hosting activity, used for the connectivity check, toasts, UI-thread navigation and the
        /// progressOFF cast.
        /// </summary>
        private AndroidX.AppCompat.App.AppCompatActivity wActivity = null;

        // MeadiPlayer 전역변수 선언
        private MediaPlayer mediaPlayer = null;
        /// <summary>
        /// URL currently loaded into mediaPlayer; each Start command compares its audio field with
        /// it to decide whether the old player must be released.
        /// </summary>
        private string AudioUrl = string.Empty;
        /// <summary>
        /// Set to true only by the Prepared handler, so a later Start calls mediaPlayer.Start only
        /// after asynchronous preparation has finished, since MediaPlayer rejects Start before
        /// that.
        /// </summary>
        private bool mediaPrepared = false;

        public TotalSearchResultWebViewClient(AppCompatActivity activity)
        {
            this.wActivity = activity;
        }

        /// <summary>
        /// Every path below returns true, so the WebView never follows a link itself; this method
        /// decides what each URL does.
        /// </summary>
        [Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
        public override bool ShouldOverrideUrlLoading(WebView view, string urlEncode)
        {
            // With no active connection, a toast is shown and the URL is dropped before any
            // decoding or audio handling.
            NetworkInfo activeInfo = Util.GetConnectionStatus(wActivity);
            bool isConnected = activeInfo != null && activeInfo.IsConnected;

            if (!isConnected)
            {
                Toast.MakeText(wActivity, "LTE / Wi-fi 연결이 필요합니다", ToastLength.Short).Show();
                return true;
            }
            // Decoded once so the Contains checks and the '^' split see literal characters; e.g.
            // %5E becomes ^.
            var url = System.Web.HttpUtility.UrlDecode(urlEncode);

            // Any URL that is not a MediaPlayer command stops current audio, so moving to a
            // sermon, a list or a share also ends playback.
            if (!url.Contains("MediaPlayer"))
            {
                // 재생중인 음성 멈추고 해제
                ReleaseMediaPlayer();
            }

            // Branch order decides overlaps: a SermonView.aspx URL carrying SHARE^ skips the first
            // branch and is shared, and a MediaPlayer URL that also matches an earlier marker is
            // handled by that earlier branch.
            if (url.Contains("http") && !url.Contains("intent:"))
            {
                if (url.Contains("SermonView.aspx") && !url.Contains("SHARE^"))
                {   // 만약 Webview에 재생되고 있는 말씀이 있을 경우, 웹뷰를 초기화 해주어 재생이 되지 않도록 처리 후 말씀 뷰 프래그먼트로 이동.
                    wActivity.RunOnUiThread(() =>
                    {
                        view.EvaluateJavascript($"javascript:MediaClose();", null);

                        Bundle bundle = new Bundle();
                        bundle.PutString("TYPE", "SEARCH");
                        bundle.PutString("Path", url);

                        // The decoded URL goes to SermonViewFragment as Path with TYPE SEARCH,
                        // after MediaClose has run in the current page.
                        LayoutNavigation.BaseFragmentMove<SermonViewFragment>(wActivity, bundle, "SERMONVIEW");
                    });
                    return true;
                }
                else if (url.Contains("SermonList.aspx?Seq="))
                {
                    wActivity.RunOnUiThread(() =>
                    {
                        Bundle bundle = new Bundle();
                        bundle.PutString("Path", url);
                        bundle.PutString("TYPE", "TOTALSEARCH");
                        // Series list links pass the decoded URL as Path with TYPE TOTALSEARCH.
                        LayoutNavigation.BaseFragmentMove<SeriesSermonListFragment>(wActivity, bundle, "SERIESSERMONLIST");
                    });
                    return true;
                }
                else if (url.Contains("mediajavascript:")) // 페이지 리로딩없이 js만 적용 (링크가 아닌 기능 필요할때 - 페이지 전환 방지용)
                {
                    // Replace rewrites every occurrence of the marker; e.g. mediajavascript:foo()
                    // runs as javascript:foo() in the current page with no navigation.
                    view.EvaluateJavascript(url.Replace("mediajavascript", "javascript"), null);
                    return true;
                }
                else if (url.Contains("SHARE^"))
                {
                    wActivity.RunOnUiThread(() =>
                    {
                        // The whole decoded URL, SHARE^ marker included, is handed to
                        // Util.ShareLink.
                        Util.ShareLink(wActivity, url);
                    });
                    return true;
                }
                else if (url.Contains("MediaPlayer"))
                {
                    // A command has '^'-separated fields: index 1 is Start or Pause, index 2 the
                    // audio URL, and index 3 a script to run afterwards. E.g.
                    // x^Start^a.mp3^update() releases any player on another URL, prepares a.mp3
                    // and runs update(). Fewer than four fields make the indexing throw, and other
                    // values at index 1 do nothing.
                    var splitUrl = url.Split('^');
                    if (splitUrl[1].Equals("Start"))
                    {
                        // 다른 음성을 재생하면 이전 플레이어를 해제
                        if (!string.IsNullOrEmpty(splitUrl[2]) && splitUrl[2] != AudioUrl)
                            ReleaseMediaPlayer();
                        // An empty audio field keeps the previous AudioUrl, so Start without a URL
                        // resumes the last audio.
                        if (!string.IsNullOrEmpty(splitUrl[2]))
                            AudioUrl = splitUrl[2];

                        // A new player is built whenever the field is null; its handlers are
                        // attached before PrepareAsync so Prepared cannot fire unobserved.
                        if (mediaPlayer == null)
                        {
                            mediaPlayer = new Android.Media.MediaPlayer();
                            mediaPrepared = false;
                            // 완료 핸들러: 해제하여 다시 재생할 때 새로 준비
                            mediaPlayer.Completion += (sender, args) =>
                            {
                                mediaPlayer.Stop();
                                ReleaseMediaPlayer();
                            };
                            // 에러 핸들러
                            mediaPlayer.Error += (sender, args) =>
                            {
                                ReleaseMediaPlayer();
                            };
                            // 준비 완료 핸들러
                            mediaPlayer.Prepared += (sender, args) =>
                            {
                                // Playback starts here rather than in the Start branch, because
                                // PrepareAsync returns before the stream is ready.
                                mediaPrepared = true;
                                mediaPlayer.Start();
                            };

                            mediaPlayer.SetAudioStreamType(Stream.Music); // 스트림 형태가 음악 파일임을 명시한다
                            mediaPlayer.SetScreenOnWhilePlaying(true);
                            // A partial wake lock keeps the CPU running during playback and needs
                            // the WAKE_LOCK permission.
                            mediaPlayer.SetWakeMode(wActivity, WakeLockFlags.Partial); // Screen이 꺼지지않도록 한다
                            mediaPlayer.SetDataSource(AudioUrl);
                            mediaPlayer.PrepareAsync(); // 네트워크 버퍼링이 UI 스레드를 막지 않도록 비동기로 준비
                        }
                        else if (mediaPrepared)
                            mediaPlayer.Start();
                        // The page callback runs on each Start, whether the player is new, resumed
                        // or still preparing.
                        view.EvaluateJavascript(splitUrl[3], null);
                    }
                    else if (splitUrl[1].Equals("Pause"))
                    {
                        // Does nothing when no player exists or it is not playing; the callback at
                        // index 3 still runs.
                        if (mediaPlayer != null && mediaPlayer.IsPlaying)
                            mediaPlayer.Pause();
                        view.EvaluateJavascript(splitUrl[3], null);
                    }
                }
            }
            else
            {
                // Non-http URLs, including intent: links, are dropped unless they carry the
                // mediajavascript marker.
                if (url.Contains("mediajavascript:")) // 페이지 리로딩없이 js만 적용 (링크가 아닌 기능 필요할때 - 페이지 전환 방지용)
                    view.EvaluateJavascript(url.Replace("mediajavascript", "javascript"), null);
            }

            return true;
        }

        public override void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
        {
            base.OnPageStarted(view, url, favicon);
        }

        public override void OnPageFinished(WebView view, string url)
        {
            // The base call runs first; the cast that follows throws if the hosting activity is
            // not a TotalSearchResultActivity.
            base.OnPageFinished(view, url);
            ((Activitys.TotalSearchResultActivity)wActivity).progressOFF();
        }

        /// <summary>
        /// 재생중인 음성 멈추고 해제
        /// </summary>
        public void ReleaseMediaPlayer()
        {
            // The field is passed by ref so the helper can replace it; public so the fragment's
            // OnDestroy can call it.
            Util.ReleaseMediaPlayer(ref mediaPlayer);
        }
    }

    /// <summary>
    /// Handles page video going full screen. OnShowCustomView wraps the video view in a black
    /// holder laid over the window's decor view, sets full-screen flags and forces landscape.
    /// OnHideCustomView removes the holder, restores the flags and returns to portrait.
    /// </summary>
    public class TotalSearchResultWebChromeClient : WebChromeClient
    {
        private View mCustomView;
        private WebChromeClient.ICustomViewCallback mCustomViewCallback;
        private Android.Content.PM.ScreenOrientation mOriginalOrientation;
        private FrameLayout mFullscreenContainer;
        /// <summary>
        /// Shared match-parent parameters, used for the video inside the holder and for the holder
        /// inside the decor view.
        /// </summary>
        private static readonly FrameLayout.LayoutParams COVER_SCREEN_PARAMS = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        private AndroidX.AppCompat.App.AppCompatActivity mActivity = null;

        public TotalSearchResultWebChromeClient(AppCompatActivity activity)
        {
            this.mActivity = activity;
        }

        public override void OnShowCustomView(View view, WebChromeClient.ICustomViewCallback callback)
        {
            // Below Ice Cream Sandwich (API 14) only the base call runs.
            if (Build.VERSION.SdkInt < BuildVersionCodes.IceCreamSandwich)
            {
            }
            else
            {
                // Only one custom view at a time: a second request is dismissed at once through
                // its own callback.
                if (mCustomView != null)
                {
                    callback.OnCustomViewHidden();
                    return;
                }

                // The restore orientation is fixed to portrait instead of read from the activity,
                // so leaving full screen returns to portrait whatever orientation came before.
                mOriginalOrientation = Android.Content.PM.ScreenOrientation.Portrait;

                // Adding the holder to the decor view places it above all of the activity's
                // content.
                FrameLayout decor = (FrameLayout)mActivity.Window.DecorView;
                mFullscreenContainer = new TotalSearchResultFullscreenHolder(mActivity.ApplicationContext);
                mFullscreenContainer.AddView(view, COVER_SCREEN_PARAMS);
                decor.AddView(mFullscreenContainer, COVER_SCREEN_PARAMS);
                mCustomView = view;
                setFullscreen(true);
                // Stored so OnHideCustomView can tell WebView the custom view has been dismissed.
                mCustomViewCallback = callback;
                mActivity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
            }
            
            base.OnShowCustomView(view, callback);
        }

        public override void OnHideCustomView()
        {
            // A hide with no custom view showing has no effect.
            if (mCustomView == null)
            {
            }
            else
            {
                // setFullscreen(false) runs while mCustomView is still set, so its status-bar
                // reset reaches the video view before the fields are cleared.
                setFullscreen(false);
                FrameLayout decor = (FrameLayout)mActivity.Window.DecorView;
                decor.RemoveView(mFullscreenContainer);
                mFullscreenContainer = null;
                mCustomView = null;
                // WebView is notified only after the holder is removed, then the portrait
                // orientation is restored.
                mCustomViewCallback.OnCustomViewHidden();
                mActivity.RequestedOrientation = mOriginalOrientation;
            }
        }

        /// <summary>
        /// Enabling adds only the Fullscreen flag. Disabling clears it, then replaces the window's
        /// flags with exactly the four layout and system-bar flags below.
        /// </summary>
        private void setFullscreen(bool enabled)
        {
            Android.Views.Window window = mActivity.Window;
            WindowManagerLayoutParams winParams = window.Attributes;

            if (enabled)
            {
                winParams.Flags |= WindowManagerFlags.Fullscreen;
                window.Attributes = winParams;
            }
            else
            {
                window.ClearFlags(WindowManagerFlags.Fullscreen);

                if (mCustomView != null)
                    mCustomView.SystemUiVisibility = StatusBarVisibility.Visible;

                winParams.Flags = WindowManagerFlags.LayoutInScreen | WindowManagerFlags.LayoutInsetDecor | WindowManagerFlags.SplitTouch | WindowManagerFlags.DrawsSystemBarBackgrounds;

                window.AddFlags(winParams.Flags);

                window.Attributes = winParams;

                // On API 23 and later, the status bar is also given a fixed color.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                    window.SetStatusBarColor(Color.ParseColor("#BF3E42"));
            }
        }
    }

    /// <summary>
    /// Black container for full-screen video; OnTouchEvent returns true, so touches the video does
    /// not take stop here instead of reaching the WebView underneath.
    /// </summary>
    public class TotalSearchResultFullscreenHolder : FrameLayout
    {

        public TotalSearchResultFullscreenHolder(Context context) : base(context)
        {
            this.SetBackgroundColor(Color.Black);
        }

        public override bool OnTouchEvent(MotionEvent evt)
        {
            return true;
        }
    }
    #endregion
}
