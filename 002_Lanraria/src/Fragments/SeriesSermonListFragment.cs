/*
 * Shows a sermon-series list page in a WebView, loading the URL passed under the "Path" argument
 * and keeping the "TYPE" argument that says which screen opened it. The nested WebViewClient
 * catches the page's navigations and turns known URL patterns into app actions: opening a sermon
 * view or another series list, sharing, running page script, or playing and pausing audio through
 * a MediaPlayer it owns. The back button and the bottom sermon button pop this fragment off the
 * back stack, then restore the action bar of the screen underneath, chosen first by the stored
 * type and then by the host activity's class name. The WebChromeClient puts fullscreen video in a
 * black, touch-absorbing holder on the window decor and forces landscape until the video is
 * hidden. OnDestroy releases the client's player so audio stops when the screen is destroyed.
 */
using System;
using Android.App;
using Android.Runtime;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Animation;
using Lanraria.CommonCodes;
using AndroidX.Fragment.App;
using Android.Content;
using Android.Webkit;
using Android.Graphics;
using AndroidX.AppCompat.App;
using Android.Net;
using System.Web;
using Android.Content.PM;
using Android.Media;
using Lanraria.Activitys;

/** * SeriesSermonListFragment.cs
 * 시리즈 설교 목록을 보여주는 Fragment
*/
namespace Lanraria.Fragments
{
    public class SeriesSermonListFragment : BaseFragment
    {
        /// <summary>
        /// Holds the client created in OnCreateView so that OnDestroy can reach its media player.
        /// </summary>
        private SeriesSermonListWebViewClient seriesSermonListWebViewClient;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            Bundle arguments = this.Arguments;
            // UrlPath is reset on every view creation, so a value from an earlier creation never
            // carries over; with no arguments it stays empty.
            this.UrlPath = string.Empty;
            if (arguments != null)
            {
                this.UrlPath = arguments.GetString("Path");
                // viewTYPE is only overwritten when a "TYPE" argument exists; otherwise it keeps
                // the value it already had.
                if (arguments.GetString("TYPE") != null)
                {
                    this.viewTYPE = arguments.GetString("TYPE");
                }
            }
            View view = inflater.Inflate(Resource.Layout.webview_arg, container, false);
            view.SetBackgroundColor(Color.White);
            // A clickable root view takes the touches itself, so they do not reach views stacked
            // beneath this fragment.
            view.Clickable = true;

            // The progress bar stays visible until the client's OnPageFinished hides it.
            ProgressBar progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBarWebView);
            progressBar.Activated = true;
            progressBar.Clickable = true;
            progressBar.Visibility = ViewStates.Visible;

            WebView webView = view.FindViewById<WebView>(Resource.Id.webView_arg);
            // The WebView stays invisible until the first page finishes, so a half-drawn page is
            // not shown.
            webView.Visibility = ViewStates.Invisible;
            webView.SetFitsSystemWindows(true);

            // With NoCache, the list is fetched again on each load instead of being served from
            // the WebView cache.
            webView.Settings.CacheMode = CacheModes.NoCache;
            webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);

            // Hardware layers are used on KitKat and later; older versions render in software.
            if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                webView.SetLayerType(LayerType.Hardware, null);
            }
            else
            {
                webView.SetLayerType(LayerType.Software, null);
            }

            // JavaScript must be on, because the page drives navigation and audio through URLs and
            // scripts that the client evaluates.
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

            // The client receives the root view so it can find the progress bar, and viewTYPE so
            // it can choose the TYPE passed to SermonViewFragment.
            webView.SetWebViewClient(seriesSermonListWebViewClient = new SeriesSermonListWebViewClient(view, CommonAppcompat, this.viewTYPE));
            webView.SetWebChromeClient(new SeriesViewWebChromeClient(CommonAppcompat));

            // These fields are handed to the base class. CommonView must be set before
            // SetBottomMenuBar, which looks up its buttons there.
            this.CommonWebView = webView;
            this.CommonView = view;

            // The URL is loaded only after both clients are installed, so the first navigation
            // already goes through them.
            webView.LoadUrl(UrlPath);

            this.SetBottomMenuBar();

            return view;
        }

        /// <summary>
        /// Releasing here stops any audio the client started, because that player would otherwise
        /// keep playing after the screen is gone.
        /// </summary>
        public override void OnDestroy()
        {
            // 화면을 떠나면 재생중인 오디오를 해제한다.
            if (seriesSermonListWebViewClient != null)
                seriesSermonListWebViewClient.ReleaseMediaPlayer();
            base.OnDestroy();
        }

        /// <summary>
        /// ActionBar custom 하기
        /// </summary>
        public override void SetActionBar()
        {
            // Replaces the action bar content with a custom layout. Elevation 0 removes the bar's
            // shadow.
            CommonAppcompat.SupportActionBar.SetDisplayShowCustomEnabled(true);
            CommonAppcompat.SupportActionBar.SetCustomView(Resource.Layout.sermonbar_arg); //커스텀 베이스화면.xml
            CommonAppcompat.SupportActionBar.Elevation = 0; //날림방지

            // The buttons are looked up on the activity because they live in the custom action bar
            // view, not in this fragment's layout.
            ImageButton backBtn = this.CommonAppcompat.FindViewById<ImageButton>(Resource.Id.backBtn_arg);
            ImageButton searchBtn = this.CommonAppcompat.FindViewById<ImageButton>(Resource.Id.searchBtn_arg);

            /// 이미 추가된 프레그먼트 삭제하고 이전 액티비티로 이동함.
            backBtn.Click += (q, w) =>
            {
                // The fragment is removed first, then the back stack is popped through the entry
                // named SERIESSERMONLIST with the inclusive flag, so that entry goes too.
                LayoutNavigation.BaseRemoveFragment(CommonAppcompat, this);

                CommonAppcompat.SupportFragmentManager.PopBackStackImmediate("SERIESSERMONLIST", (int)PopBackStackFlags.Inclusive);

                // The screen to restore depends on viewTYPE. The casts expect the host activity to
                // match the type, so a host of another class would throw InvalidCastException.
                if (this.viewTYPE == "MAIN")
                {
                    ((MainTitleActivity)this.CommonAppcompat).actionbarSet();
                    ((MainTitleActivity)this.CommonAppcompat).WebViewResume();
                }
                else if (this.viewTYPE == "TOTALSEARCH")
                {
                    ((TotalSearchResultActivity)this.CommonAppcompat).actionBarSet();
                    ((TotalSearchResultActivity)this.CommonAppcompat).searchActivityOnResume();
                }
                else if (this.viewTYPE == "BIBLEGUIDE")
                {
                    // For BIBLEGUIDE the underlying fragment is found by its tag, and its action
                    // bar reset and OnResume are called directly, since it is not resumed through
                    // the activity here.
                    var bf = (BaseFragment)this.CommonAppcompat.SupportFragmentManager.FindFragmentByTag("BIBLEGUIDE");
                    bf.ActionBarReSet();
                    bf.OnResume();
                }
                else
                {
                    // With no known type, the host is identified by its runtime class name string.
                    if (this.CommonAppcompat.GetType().Name == "TotalSermonListActivity")
                    {
                        ((TotalSermonListActivity)this.CommonAppcompat).actionbarSet();
                        ((TotalSermonListActivity)this.CommonAppcompat).activityOnResume();
                    }
                    else if (this.CommonAppcompat.GetType().Name == "TotalSearchResultActivity")
                    {
                        ((TotalSearchResultActivity)this.CommonAppcompat).actionBarSet();
                        ((TotalSearchResultActivity)this.CommonAppcompat).searchActivityOnResume();
                    }
                    else
                    {
                        // Any other host is treated as a BaseActivity and asked to reset its bar
                        // and resume.
                        BaseActivity ba = (BaseActivity)this.CommonAppcompat;
                        ba.ActionBarReSet();
                        ba.ActiveOnResume();
                    }
                }
            };

            //! 검색화면으로
            searchBtn.Click += (e, r) =>
            {
                // Searching opens TotalSermonSearchActivity and finishes the current activity,
                // which discards this fragment and the whole fragment stack in it.
                Intent intent = new Intent(CommonAppcompat, typeof(TotalSermonSearchActivity));
                this.CommonAppcompat.StartActivity(intent);
                this.CommonAppcompat.OverridePendingTransition(Resource.Animation.anim_slide_left_right, Resource.Animation.anim_fade_out);
                this.CommonAppcompat.Finish();
            };
        }

        /// <summary>
        /// 하단 메뉴바 클릭 이벤트
        /// </summary>
        public override void SetBottomMenuBar()
        {
            // The bottom bar lives in this fragment's own layout, so the buttons are found in
            // CommonView.
            ImageButton homeBtn = CommonView.FindViewById<ImageButton>(Resource.Id.homeBtn_arg);          //홈버튼 변수선언
            ImageButton sermonBtn = CommonView.FindViewById<ImageButton>(Resource.Id.sermonBtn_arg);      //설교듣기버튼 변수선언
            ImageButton todayWord = CommonView.FindViewById<ImageButton>(Resource.Id.todayWordBtn_arg);   //오늘의말씀버튼 변수선언
            ImageButton topBtn = CommonView.FindViewById<ImageButton>(Resource.Id.topBtn_arg);            //탑버튼 변수선언

            //! 버튼 클릭시 View 이동
            homeBtn.Click += (q, w) =>
            {
                // Home starts MainTitleActivity with the slide animation and finishes the current
                // activity.
                Intent intent = new Intent(CommonAppcompat, typeof(MainTitleActivity));
                this.CommonAppcompat.StartActivity(intent);
                this.CommonAppcompat.OverridePendingTransition(Resource.Animation.anim_slide_left_right, Resource.Animation.anim_fade_out);
                this.CommonAppcompat.Finish();
            };

            // Pops the back stack in the same way as the back button. Unlike the back button, a
            // BIBLEGUIDE host only gets its action bar reset, without OnResume, and a
            // SERIESSERMONLIST type calls BaseRemoveFragment a second time.
            sermonBtn.Click += (e, r) =>
            {
                LayoutNavigation.BaseRemoveFragment(CommonAppcompat, this);

                CommonAppcompat.SupportFragmentManager.PopBackStackImmediate("SERIESSERMONLIST", (int)PopBackStackFlags.Inclusive);

                if (this.viewTYPE == "MAIN")
                {
                    ((MainTitleActivity)this.CommonAppcompat).actionbarSet();
                    ((MainTitleActivity)this.CommonAppcompat).WebViewResume();
                }
                else if (this.viewTYPE == "SERIESSERMONLIST")
                    LayoutNavigation.BaseRemoveFragment(CommonAppcompat, this);
                else if (this.viewTYPE == "TOTALSEARCH")
                {
                    ((TotalSearchResultActivity)this.CommonAppcompat).actionBarSet();
                    ((TotalSearchResultActivity)this.CommonAppcompat).searchActivityOnResume();
                }
                else if (this.viewTYPE == "BIBLEGUIDE")
                    ((BaseFragment)this.CommonAppcompat.SupportFragmentManager.FindFragmentByTag("BIBLEGUIDE")).ActionBarReSet();
                else
                {
                    if (this.CommonAppcompat.GetType().Name == "TotalSermonListActivity")
                    {
                        ((TotalSermonListActivity)this.CommonAppcompat).actionbarSet();
                        ((TotalSermonListActivity)this.CommonAppcompat).activityOnResume();
                    }
                    else if (this.CommonAppcompat.GetType().Name == "TotalSearchResultActivity")
                    {
                        ((TotalSearchResultActivity)this.CommonAppcompat).actionBarSet();
                        ((TotalSearchResultActivity)this.CommonAppcompat).searchActivityOnResume();
                    }
                    else
                    {
                        BaseActivity ba = (BaseActivity)this.CommonAppcompat;
                        ba.ActionBarReSet();
                        ba.ActiveOnResume();
                    }

                }
            };

            todayWord.Click += (a, s) =>
            {
                //! 두번 이상 터치 방지
                var currentFragment = this.FragmentManager.FindFragmentByTag("MENUFRAG");

                // Looking up the MENUFRAG tag keeps a second tap from adding a second menu while
                // one is open.
                if (currentFragment == null)
                {
                    // The opacity overlay is added before the menu; the menu gets PAGETYPE SERMON.
                    LayoutNavigation.BaseFragmentMove<OpacityFragment>(CommonAppcompat, "OPACITY");

                    Bundle bundle = new Bundle();
                    bundle.PutString("PAGETYPE", "SERMON");

                    LayoutNavigation.BaseFragmentMove<MenuFragment>(CommonAppcompat, bundle, "MENUFRAG");
                }
            };

            topBtn.Click += (d, f) =>
            {
                // Animates CommonView's scrollY from its current value to 0 over 500 ms. For
                // example, from 1200 it reaches 0 in half a second. The WebView's own scroll is
                // not animated here.
                ObjectAnimator animation = ObjectAnimator.OfInt(CommonView, "scrollY", new int[] { CommonView.ScrollY, 0 });
                animation.SetDuration(500);
                animation.Start();
            };
        }

        /// <summary>
        /// 설교 시리즈 보기에서 사용하는 WebViewClient
        /// </summary>
        public class SeriesSermonListWebViewClient : WebViewClient
        {
            /// <summary>
            /// wView is the fragment's root view, used to reach the progress bar. viewTYPE chooses
            /// the TYPE forwarded to sermon views.
            /// </summary>
            AppCompatActivity wActivity;
            View wView;
            string viewTYPE;

            MediaPlayer mediaPlayer = null;     //오디오 플레이어
            string AudioUrl = string.Empty;     //오디오 URL
            /// <summary>
            /// mediaPrepared becomes true only in the Prepared handler; Start is called directly
            /// only while it is true.
            /// </summary>
            bool mediaPrepared = false;         //오디오 준비 완료

            public SeriesSermonListWebViewClient(View view, AppCompatActivity activity, string viewType)
            {
                this.wView = view;
                this.wActivity = activity;
                this.viewTYPE = viewType;
            }

            [Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
            public override bool ShouldOverrideUrlLoading(WebView view, string urlEncode)
            {
                // When there is no connection, nothing is handled and the method still returns
                // true, so the tap is swallowed.
                NetworkInfo activeNetworkInfo = Util.GetConnectionStatus(wActivity);

                //네트워크 연결상태 체크
                bool isConnected = activeNetworkInfo != null && activeNetworkInfo.IsConnected;

                if (isConnected)
                {
                    // The URL is decoded first, so markers that the page percent-encodes still
                    // match; for example, "%5E" becomes "^".
                    string url = HttpUtility.UrlDecode(urlEncode);

                    // Any navigation that is not a media command stops the current audio before it
                    // is handled.
                    if (!url.Contains("MediaPlayer"))
                    {
                        ReleaseMediaPlayer();
                    }

                    // The order of the branches matters. SermonView links are checked first but
                    // exclude "SHARE^", so shared sermon links fall through to the share branch.
                    if (url.Contains("http") && !url.Contains("intent:"))
                    {
                        if (url.Contains("SermonView.aspx") && !url.Contains("SHARE^"))
                        {
                            // Runs on the UI thread: closes the page's media through MediaClose(),
                            // then maps viewTYPE to the sermon view's TYPE. MAIN becomes SBANNER,
                            // TOTALSEARCH, BIBLEGUIDE and PILCHEONG pass through unchanged, and
                            // anything else becomes SERIES.
                            wActivity.RunOnUiThread(() =>
                            {
                                view.EvaluateJavascript("javascript:MediaClose();", null);

                                Bundle bundle = new Bundle();

                                if (viewTYPE == "MAIN")
                                    bundle.PutString("TYPE", "SBANNER");
                                else if (viewTYPE == "TOTALSEARCH")
                                    bundle.PutString("TYPE", "TOTALSEARCH");
                                else if (viewTYPE == "BIBLEGUIDE" || viewTYPE == "PILCHEONG")
                                    bundle.PutString("TYPE", viewTYPE);
                                else
                                    bundle.PutString("TYPE", "SERIES");

                                bundle.PutString("Path", url);
                                LayoutNavigation.BaseFragmentMove<SermonViewFragment>(wActivity, bundle, "SERMONVIEW");
                            });
                        }
                        else if (url.Contains("mediajavascript:"))
                        {
                            // Every occurrence of "mediajavascript" becomes "javascript", and the
                            // result is run in the page.
                            view.EvaluateJavascript(url.Replace("mediajavascript", "javascript"), null);
                        }
                        else if (url.Contains("SHARE^"))
                        {
                            wActivity.RunOnUiThread(() =>
                            {
                                Util.ShareLink(wActivity, url);
                            });
                        }
                        else if (url.Contains("Sermon/SermonList.aspx?Category="))
                        {
                            // Category lists load inside this same WebView, which is the only
                            // branch that navigates it.
                            view.LoadUrl(url);
                        }
                        else if (url.Contains("SermonList.aspx?Seq="))
                        {
                            // A series link opens a new SeriesSermonListFragment with no TYPE
                            // argument, so the new instance keeps whatever viewTYPE it already
                            // has.
                            wActivity.RunOnUiThread(() =>
                            {
                                Bundle bundle = new Bundle();
                                bundle.PutString("Path", url);
                                LayoutNavigation.BaseFragmentMove<SeriesSermonListFragment>(wActivity, bundle, "SERIESSERMONLIST");

                             });
                        }
                        else if (url.Contains("MediaPlayer"))
                        {
                            // Media commands are split on '^': part 1 is Start or Pause, part 2
                            // the audio URL, part 3 a script to run. For example "x^Start^A^S"
                            // plays A and then runs S. The URL must have at least four parts.
                            string[] arrUrl = url.Split('^');
                            if (arrUrl[1] == "Start")
                            {
                                //! 다른 오디오를 재생하면 이전 플레이어를 해제한다.
                                if (!string.IsNullOrEmpty(arrUrl[2]) && arrUrl[2] != AudioUrl)
                                    ReleaseMediaPlayer();
                                //! 전체 설교에서 넘어온 오디오재생은 JSInterface 가 아니므로 추가
                                if (!string.IsNullOrEmpty(arrUrl[2]))
                                    AudioUrl = arrUrl[2];

                                // A player is built only when none exists; the flag is reset
                                // because the new player is not prepared yet.
                                if (mediaPlayer == null)
                                {
                                    mediaPlayer = new MediaPlayer();
                                    mediaPrepared = false;
                                    //! 끝까지 재생하거나 오류가 나면 해제하여, 다시 재생할 때 새로 준비한다.
                                    mediaPlayer.Completion += (object sender, EventArgs args) =>
                                    {
                                        // Releasing when playback completes means the next Start
                                        // builds and prepares a fresh player.
                                        mediaPlayer.Stop();
                                        ReleaseMediaPlayer();
                                    };
                                    mediaPlayer.Error += (object sender, MediaPlayer.ErrorEventArgs args) =>
                                    {
                                        ReleaseMediaPlayer();
                                    };
                                    // Playback begins automatically once async preparation ends.
                                    mediaPlayer.Prepared += (object sender, EventArgs args) =>
                                    {
                                        mediaPrepared = true;
                                        mediaPlayer.Start();
                                    };

                                    mediaPlayer.SetAudioStreamType(Android.Media.Stream.Music);
                                    mediaPlayer.SetScreenOnWhilePlaying(true);
                                    // The partial wake mode keeps the CPU running for playback
                                    // while the screen is off.
                                    mediaPlayer.SetWakeMode(wActivity, Android.OS.WakeLockFlags.Partial);
                                    // The data source is AudioUrl, which may have been kept from
                                    // an earlier Start that carried no URL.
                                    mediaPlayer.SetDataSource(AudioUrl);
                                    //! 네트워크 버퍼링이 UI 스레드를 막지 않도록 비동기로 준비한다.
                                    mediaPlayer.PrepareAsync();
                                }
                                else if (mediaPrepared)
                                    mediaPlayer.Start();
                                // A player that exists but is still preparing is left alone, and
                                // the Prepared handler starts it. In every case the page's script
                                // then runs.
                                view.EvaluateJavascript(arrUrl[3], null);

                            }
                            else if (arrUrl[1] == "Pause")
                            {
                                // Pause only acts on a playing player, but the page script runs
                                // regardless.
                                if (mediaPlayer != null && mediaPlayer.IsPlaying)
                                    mediaPlayer.Pause();
                                view.EvaluateJavascript(arrUrl[3], null);

                            }


                        }

                    }
                    else if (url.Contains("mediajavascript:"))
                    {
                        // Script links that do not contain "http" are still evaluated.
                        view.EvaluateJavascript(url.Replace("mediajavascript", "javascript"), null);
                    }
                }
                // Returning true for every URL means the WebView never navigates on its own; only
                // explicit LoadUrl calls change the page.
                return true;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);



                // Runs after every finished page, including category reloads, so the progress bar
                // and the WebView end up hidden and shown respectively.
                ProgressBar progressBar = wView.FindViewById<ProgressBar>(Resource.Id.progressBarWebView);
                progressBar.Activated = false;
                progressBar.Clickable = false;
                progressBar.Visibility = ViewStates.Gone;

                view.Visibility = ViewStates.Visible;
            }

            /// <summary>
            /// 오디오 플레이어를 멈추고 해제한다.
            /// </summary>
            public void ReleaseMediaPlayer()
            {
                // The field is passed by ref so the helper can change it directly; the null check
                // in ShouldOverrideUrlLoading reads that field to decide whether to build a new
                // player.
                Util.ReleaseMediaPlayer(ref mediaPlayer);
            }
        }

        /// <summary>
        /// 설교시리즈 보기에서 사용하는 WebChromeClient
        /// </summary>
        public class SeriesViewWebChromeClient : WebChromeClient
        {
            /// <summary>
            /// Shared match-parent layout parameters, used for both the video view and its holder.
            /// </summary>
            private static readonly FrameLayout.LayoutParams COVER_SCREEN_PARAMS = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            private View mCustomView;
            private WebChromeClient.ICustomViewCallback mCustomViewCallback;
            private ScreenOrientation mOriginalOrientation;
            private FrameLayout mFullscreenContainer;
            private AppCompatActivity mActivity = null;

            public SeriesViewWebChromeClient(AppCompatActivity activity)
            {
                mActivity = activity;
            }

            public override void OnShowCustomView(View view, ICustomViewCallback callback)
            {
                // Versions before IceCreamSandwich fall back to the base handling.
                if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.IceCreamSandwich)
                {
                    base.OnShowCustomView(view, callback);
                    return;
                }
                // While a custom view is already showing, a new request is dismissed at once
                // through its callback.
                if (mCustomView != null)
                {
                    callback.OnCustomViewHidden();
                    return;
                }

                // The orientation to restore is fixed to portrait rather than read from the
                // activity.
                mOriginalOrientation = ScreenOrientation.Portrait;
                // The holder wraps the video and is added to the window decor so it covers the
                // whole screen. It is also registered with the BaseActivity host.
                FrameLayout decor = (FrameLayout)mActivity.Window.DecorView;
                mFullscreenContainer = new SeriesFullscreenHolder(mActivity.ApplicationContext);
                mFullscreenContainer.AddView(view, COVER_SCREEN_PARAMS);
                ((BaseActivity)mActivity).SetFullScreenContainer(mFullscreenContainer);
                decor.AddView(mFullscreenContainer, COVER_SCREEN_PARAMS);
                mCustomView = view;
                setFullscreen(true);
                mCustomViewCallback = callback;
                ((BaseActivity)mActivity).SetCustomViewCallback(callback);
                // Landscape is forced while the video is fullscreen.
                mActivity.RequestedOrientation = ScreenOrientation.Landscape;
                base.OnShowCustomView(view, callback);
            }

            public override void OnHideCustomView()
            {
                if (mCustomView == null)
                {
                    return;
                }
                // setFullscreen(false) runs before mCustomView is cleared, so its system UI
                // visibility can still be reset.
                setFullscreen(false);
                FrameLayout decor = (FrameLayout)mActivity.Window.DecorView;
                decor.RemoveView(mFullscreenContainer);
                mFullscreenContainer = null;
                mCustomView = null;
                // Notifies the page that the custom view is gone, then restores portrait.
                mCustomViewCallback.OnCustomViewHidden();
                mActivity.RequestedOrientation = mOriginalOrientation;
            }

            private void setFullscreen(bool enabled)
            {
                Window win = mActivity.Window;
                WindowManagerLayoutParams winParams = win.Attributes;
                if (enabled)
                {
                    // Adds the fullscreen flag to the current window attributes and writes them
                    // back.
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
                    // On exit, the flags in winParams are replaced with these four layout and
                    // system-bar flags. They are added to the window, and the attributes are
                    // written back.
                    winParams.Flags = WindowManagerFlags.DrawsSystemBarBackgrounds | WindowManagerFlags.SplitTouch | WindowManagerFlags.LayoutInsetDecor | WindowManagerFlags.LayoutInScreen;
                    win.AddFlags(winParams.Flags);
                    win.Attributes = winParams;

                    if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.M)
                    {
                        // From Android M on, the status bar color is set again after fullscreen
                        // ends.
                        win.SetStatusBarColor(Android.Graphics.Color.ParseColor("#BF3E42"));
                    }
                }
            }
        }

        public class SeriesFullscreenHolder : FrameLayout
        {
            public SeriesFullscreenHolder(Context context) : base(context)
            {
                // Black background behind fullscreen video.
                this.SetBackgroundColor(Android.Graphics.Color.Black);
            }

            public override bool OnTouchEvent(MotionEvent evt)
            {
                // Consumes every touch that reaches the holder, so nothing passes through to views
                // underneath.
                return true;
            }
        }
    }
}
