/*
 * Shows one notice or news article in a WebView inside a fragment, building the page URL from the
 * TYPE and Idx arguments and wiring the bottom buttons and the action bar header. NewsViewFragment
 * configures the WebView and hands page events to two helpers. NewsViewClient hides the progress
 * bar when a page finishes and takes over every link navigation, opening web and share links in
 * other apps. NewsViewWebChromeClient shows HTML5 full-screen video in a NewsFullscreenHolder laid
 * over the window decor, and turns JavaScript alerts into native dialogs. The MAIN flag travels
 * from the arguments into both the fragment and the chrome client, and decides which activity type
 * the host is cast to.
 */
using System;
using System.Web;
using Android.Animation;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Java.IO;
using Lanraria.Activitys;
using Lanraria.CommonCodes;
using Android.Content;
using Android.Views;
using Android.Media;
using Xamarin.Essentials;
using Android.Net;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.AppCompat.View.Menu;
using AndroidX.DrawerLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Text;
using static Android.App.ActionBar;

namespace Lanraria.Fragments
{
    /// <summary>
    /// Both back handlers, the bottom one here and the header one in SetActionBar, pop the whole
    /// back stack and then ask the host to restore its action bar, so TYPE and MAIN must match the
    /// activity type that actually hosts the fragment.
    /// </summary>
    public class NewsViewFragment : BaseFragment
    {
        /// <summary>
        /// True when the arguments carry MAIN; it selects the MainTitleActivity path in the back
        /// handlers and is passed on to the chrome client. It stays false when the key is missing.
        /// </summary>
        bool mainType = false;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Arguments must be set before the fragment is created; with a null bundle the GetInt
            // call throws.
            Bundle bundle = this.Arguments;
            int type = bundle.GetInt("TYPE");
            mainType = bundle.GetBoolean("MAIN", false);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
        Bundle savedInstanceState)
        {

            base.OnCreateView(inflater, container, savedInstanceState);

            Bundle bundle = this.Arguments;
            int Idx = 0;
            int detailType = bundle.GetInt("TYPE");
            // Idx is the sequence number placed into the page URL; GetInt yields 0 when the key is
            // absent.
            Idx = bundle.GetInt("Idx");
            mainType = bundle.GetBoolean("MAIN", false);



            View view = inflater.Inflate(Resource.Layout.webViewFragment, container, false);
            view.SetBackgroundColor(Color.White);
            // A clickable root keeps taps from falling through to views of fragments underneath.
            view.Clickable = true;
            // The bar stays active and blocks nothing until NewsViewClient.OnPageFinished hides
            // it.
            ProgressBar loading = view.FindViewById<ProgressBar>(Resource.Id.progressBar1);
            loading.Activated = true;
            loading.Clickable = false;

            WebView CommonWebView = view.FindViewById<WebView>(Resource.Id.commonWebView);
            // Also kept in the inherited CommonWebView member, which the scroll handler reads when
            // it runs.
            this.CommonWebView = CommonWebView;
            CommonWebView.SetFitsSystemWindows(true);
            CommonWebView.Settings.JavaScriptEnabled = true;
            CommonWebView.Settings.CacheMode = CacheModes.NoCache;
            CommonWebView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
            // Hardware layers on KitKat and later, software rendering on older releases.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
                CommonWebView.SetLayerType(LayerType.Hardware, null);
            else
                CommonWebView.SetLayerType(LayerType.Software, null);

            // The chrome client gets the host activity and the MAIN flag so full-screen video can
            // register with the right activity type.
            CommonWebView.SetWebChromeClient(new NewsViewWebChromeClient(CommonAppcompat, mainType));
            CommonWebView.Settings.LightTouchEnabled = true;
            CommonWebView.Settings.SetPluginState(WebSettings.PluginState.OnDemand);
            // With multiple windows off, links aimed at a new window load through this WebView's
            // normal navigation, which NewsViewClient then intercepts.
            CommonWebView.Settings.SetSupportMultipleWindows(false);
            CommonWebView.Settings.UseWideViewPort = false;
            CommonWebView.Settings.LoadWithOverviewMode = true;
            CommonWebView.Settings.SetAppCacheEnabled(true);
            CommonWebView.Settings.DomStorageEnabled = true;
            CommonWebView.Settings.AllowContentAccess = true;
            // Local file and content access are allowed, but pages loaded from file URLs cannot
            // read other files or other origins.
            CommonWebView.Settings.AllowFileAccess = true;
            CommonWebView.Settings.AllowFileAccessFromFileURLs = false;
            CommonWebView.Settings.AllowUniversalAccessFromFileURLs = false;
            CommonWebView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);

            ImageButton btnhome = view.FindViewById<ImageButton>(Resource.Id.HomeButton);
            ImageButton btnback = view.FindViewById<ImageButton>(Resource.Id.BackKeyButton);
            ImageButton btnmenu = view.FindViewById<ImageButton>(Resource.Id.MenuKeyButton);
            ImageButton btnscroll = view.FindViewById<ImageButton>(Resource.Id.TopScrollButton);

            // Home starts MainTitleActivity with a slide transition and finishes the current
            // activity, so this fragment closes with it.
            btnhome.Click += (sender, ev) =>
            {
                Intent intent;
                intent = new Intent(CommonAppcompat, typeof(MainTitleActivity));
                CommonAppcompat.StartActivity(intent);
                CommonAppcompat.OverridePendingTransition(Resource.Animation.anim_left_tochange_in, Resource.Animation.anim_left_tochange_out);
                CommonAppcompat.Finish();

            };
            // Removes this fragment, pops every back stack entry (null name with Inclusive), then
            // asks the host to redraw its own action bar. Notices may be hosted by IntroActivity
            // or NewsActivity, news only by NewsActivity, and MAIN hosts must be
            // MainTitleActivity, which also gets its WebView resumed; any other host makes the
            // cast throw.
            btnback.Click += (sender, ev) => {
                LayoutNavigation.BaseRemoveFragment(CommonAppcompat, this);
                if (!mainType)
                {
                    if (detailType == (int)Noticefile.Notice)
                    {
                        CommonAppcompat.SupportFragmentManager.PopBackStackImmediate(null, (int)PopBackStackFlags.Inclusive);

                        // This is an exact type check, so a subclass of IntroActivity falls to the
                        // NewsActivity cast.
                        if (CommonAppcompat.GetType() == typeof(IntroActivity))
                            ((IntroActivity)CommonAppcompat).onAiractionBarset();
                        else
                            ((NewsActivity)CommonAppcompat).noticeactionbarSet();
                    }
                    else
                    {
                        CommonAppcompat.SupportFragmentManager.PopBackStackImmediate(null, (int)PopBackStackFlags.Inclusive);
                        ((NewsActivity)CommonAppcompat).newsactionBarSet();
                    }
                }
                else
                {
                    CommonAppcompat.SupportFragmentManager.PopBackStackImmediate(null, (int)PopBackStackFlags.Inclusive);
                    ((MainTitleActivity)CommonAppcompat).actionbarSet();
                    ((MainTitleActivity)CommonAppcompat).WebViewResume();
                }

              

            };

            // Posts to the UI thread, then opens the menu only if no fragment tagged MENUFRAG
            // exists, the same tag the menu is added under, so a second tap while it is open adds
            // nothing. The dimming OpacityFragment is added first, then the menu with PAGETYPE set
            // to NEWS.
            btnmenu.Click += (sender, ev) =>  {
                Activity.RunOnUiThread(() =>
                {
                    AndroidX.Fragment.App.Fragment frg = FragmentManager.FindFragmentByTag("MENUFRAG");
                    if (frg == null)
                    {
                        LayoutNavigation.BaseFragmentMove<OpacityFragment>(CommonAppcompat, "OPACITY");
                        Bundle args = new Bundle();
                        args.PutString("PAGETYPE", "NEWS");
                        LayoutNavigation.BaseFragmentMove<MenuFragment>(CommonAppcompat, args, "MENUFRAG");
                    }
                });
            };

            btnscroll.Click += (sender, ev) => {
                // Animates the WebView's scrollY property back to the top over 500 ms; from
                // ScrollY 1200 the value runs down to 0.
                ObjectAnimator an = ObjectAnimator.OfInt(CommonWebView, "scrollY", CommonWebView.ScrollY, 0);
                an.SetDuration(500);
                an.Start();
            };

            // TYPE 1 loads the notice page and TYPE 2 the news page, each with Idx as Seq; for
            // TYPE 2 and Idx 57 the URL is the pageViewUrl string followed by
            // /News/NewsView.aspx?Seq=57. Any other TYPE loads no page.
            switch (detailType)
            {
                case 1:
                    CommonWebView.LoadUrl(String.Format(Resources.GetString(Resource.String.pageViewUrl) + "/News/NoticeView.aspx?Seq={0}", Idx));
                    break;
                case 2:
                    CommonWebView.LoadUrl(String.Format(Resources.GetString(Resource.String.pageViewUrl) + "/News/NewsView.aspx?Seq={0}", Idx));
                    break;
            }

            // The client keeps the root view to find the progress bar and WebView when the page
            // finishes, and the activity to launch external links.
            CommonWebView.SetWebViewClient(new NewsViewClient(view, CommonAppcompat));

            return view;
        }

        /// <summary>
        /// Replaces the action bar content with the shared header layout, titles it from TYPE and
        /// wires the header's back and search buttons.
        /// </summary>
        public override void SetActionBar()
        {
            CommonAppcompat.SupportActionBar.SetDisplayShowCustomEnabled(true);
            CommonAppcompat.SupportActionBar.SetCustomView(Resource.Layout.header);
            CommonAppcompat.SupportActionBar.Elevation = 0;

            Bundle bundle = this.Arguments;
            int detailType = bundle.GetInt("TYPE");
            ImageButton btnback = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.backbtn);
            ImageButton btnsearch = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.searchbtn);

            TextView headertext = CommonAppcompat.FindViewById<TextView>(Resource.Id.headertext);
            // Only TYPE 1 gets the notice title; every other value, including a missing TYPE read
            // as 0, gets the news title.
            if (detailType == (int)Noticefile.Notice)
                headertext.Text = "공지사항";
            else
                headertext.Text = "뉴스";

            // Same sequence as the bottom back button, so both buttons leave the screen the same
            // way and need the same host types.
            btnback.Click += (sender, ev) => {
                LayoutNavigation.BaseRemoveFragment(CommonAppcompat, this);
                if (!mainType)
                {
                    if (detailType == (int)Noticefile.Notice)
                    {
                        CommonAppcompat.SupportFragmentManager.PopBackStackImmediate(null, (int)PopBackStackFlags.Inclusive);

                        if (CommonAppcompat.GetType() == typeof(IntroActivity))
                            ((IntroActivity)CommonAppcompat).onAiractionBarset();
                        else
                            ((NewsActivity)CommonAppcompat).noticeactionbarSet();
                    }
                    else
                    {
                        CommonAppcompat.SupportFragmentManager.PopBackStackImmediate(null, (int)PopBackStackFlags.Inclusive);
                        ((NewsActivity)CommonAppcompat).newsactionBarSet();
                    }
                }
                else
                {
                    CommonAppcompat.SupportFragmentManager.PopBackStackImmediate(null, (int)PopBackStackFlags.Inclusive);
                    ((MainTitleActivity)CommonAppcompat).actionbarSet();
                    ((MainTitleActivity)CommonAppcompat).WebViewResume();
                }
            };
            // Search opens TotalSermonSearchActivity and finishes the current activity, leaving
            // the same way the home button does.
            btnsearch.Click += (sender, ev) => {


                Intent intent;
                intent = new Intent(CommonAppcompat, typeof(TotalSermonSearchActivity));
                CommonAppcompat.StartActivity(intent);
                CommonAppcompat.OverridePendingTransition(Resource.Animation.anim_left_tochange_in, Resource.Animation.anim_left_tochange_out);
                CommonAppcompat.Finish();
            };
        }

        /// <summary>
        /// 상세 화면 종류 (공지 : 1, 뉴스 : 2)
        /// </summary>
        public enum Noticefile
        {
            Notice = 1,
            News = 2
        }
    }

    /// <summary>
    /// Ends the loading state for the news screen and decides where tapped links go.
    /// </summary>
    public class NewsViewClient : WebViewClient
    {
        /// <summary>
        /// Root of the fragment layout, searched for the progress bar and WebView when a page
        /// finishes.
        /// </summary>
        View wView = null;
        /// <summary>
        /// Activity used to start external viewers for links.
        /// </summary>
        AppCompatActivity wActivity = null;

        public NewsViewClient(View view, AppCompatActivity activity)
        {
            wView = view;
            wActivity = activity;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);

            ProgressBar loading = wView.FindViewById<ProgressBar>(Resource.Id.progressBar1);
            loading.Activated = false;
            loading.Clickable = true;
            // Gone rather than Invisible, so the bar also stops taking layout space.
            loading.Visibility = ViewStates.Gone;
            WebView CommonWebView = wView.FindViewById<WebView>(Resource.Id.commonWebView);
            CommonWebView.Visibility = ViewStates.Visible;
        }


        [Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
        public override bool ShouldOverrideUrlLoading(WebView view, string urlEncode)
        {
            // Matching runs on the decoded URL, but every Intent is built from the original
            // encoded string, so the receiving app gets it unchanged.
            string url = HttpUtility.UrlDecode(urlEncode);

            if ((url.StartsWith("http://") || url.StartsWith("https://")) && !url.Contains("/share/"))
            {
                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(urlEncode));
                wActivity.StartActivity(intent);

                return true;
            }
            else
            {
                // Facebook, Twitter and Tumblr share links and mailto links with a subject each
                // open through ACTION_VIEW; any other URL starts nothing.
                if (url.Contains("/share/facebook"))
                {
                    Intent intent = new Intent(Intent.ActionView);
                    intent.SetData(Android.Net.Uri.Parse(urlEncode));
                    wActivity.StartActivity(intent);
                }
                else if (url.Contains("/share/twitter"))
                {

                    Intent intent = new Intent(Intent.ActionView);
                    intent.SetData(Android.Net.Uri.Parse(urlEncode));
                    wActivity.StartActivity(intent);
                }
                else if (url.Contains("/share/tumblr"))
                {
                    Intent intent = new Intent(Intent.ActionView);
                    intent.SetData(Android.Net.Uri.Parse(urlEncode));
                    wActivity.StartActivity(intent);
                }
                else if (url.Contains("mailto:?subject="))
                {
                    Intent intent = new Intent(Intent.ActionView);
                    intent.SetData(Android.Net.Uri.Parse(urlEncode));
                    wActivity.StartActivity(intent);
                }

                // Both branches return true, so the WebView never navigates itself; only the
                // launched apps see the link.
                return true;
            }
        }
    }

    /// <summary>
    /// Handles HTML5 full-screen video for the news WebView and shows JavaScript alerts as native
    /// dialogs.
    /// </summary>
    public class NewsViewWebChromeClient : WebChromeClient
    {
        /// <summary>
        /// Shared match-parent layout params, used for both the video view inside the holder and
        /// the holder inside the decor view.
        /// </summary>
        static FrameLayout.LayoutParams COVER_SCREEN_PARAMS = new FrameLayout.LayoutParams(
        ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

        AppCompatActivity mActivity = null;
        bool MAINTYPE;
        /// <summary>
        /// Non-null while a full-screen video view is shown; it refuses a second show and makes
        /// hide a no-op when nothing is shown.
        /// </summary>
        private View mCustomView;
        private WebChromeClient.ICustomViewCallback mCustomViewCallback;
        private Android.Content.PM.ScreenOrientation mOriginalOrientation;
        private FrameLayout mFullscreenContainer;

        public NewsViewWebChromeClient(AppCompatActivity activity,bool mainType)
        {
            mActivity = activity;
            MAINTYPE = mainType;
        }

        /// <summary>
        /// Shows video full screen by wrapping the view in a NewsFullscreenHolder, handing the
        /// holder and callback to the host activity, adding the holder over the decor view,
        /// entering full-screen mode and forcing landscape.
        /// </summary>
        public override void OnShowCustomView(View view,
                                               WebChromeClient.ICustomViewCallback callback)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.IceCreamSandwich)
            {
                // A second video is refused while one is full screen by reporting it hidden at
                // once; this return also skips the base call.
                if (mCustomView != null)
                {
                    callback.OnCustomViewHidden();
                    return;
                }

                // The orientation to restore is fixed to Portrait rather than read from the
                // activity, so hiding always returns to Portrait.
                mOriginalOrientation = Android.Content.PM.ScreenOrientation.Portrait;

                FrameLayout decor = (FrameLayout)mActivity.Window.DecorView;

                mFullscreenContainer = new NewsFullscreenHolder(mActivity.ApplicationContext);
                mFullscreenContainer.AddView(view, COVER_SCREEN_PARAMS);

                // MAIN false expects a BaseActivity host and MAIN true a MainTitleActivity; a host
                // of another type makes the cast throw.
                if(!MAINTYPE) 
                  ((BaseActivity)mActivity).SetFullScreenContainer(mFullscreenContainer);
                else if(MAINTYPE)
                 ((MainTitleActivity)mActivity).SetFullScreenContainer(mFullscreenContainer);

                decor.AddView(mFullscreenContainer, COVER_SCREEN_PARAMS);
                mCustomView = view;
                setFullscreen(true);
                mCustomViewCallback = callback;

                if(!MAINTYPE) 
                  ((BaseActivity)mActivity).SetCustomViewCallback(callback);
                else if (MAINTYPE) 
                  ((MainTitleActivity)mActivity).SetCustomViewCallback(callback);

                mActivity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
            }
            // Runs on every path except the duplicate-video return, including releases before Ice
            // Cream Sandwich where nothing else happens.
            base.OnShowCustomView(view, callback);
        }

        /// <summary>
        /// Undoes OnShowCustomView: full screen is left while mCustomView is still set so the video
        /// view's system UI can be reset, then the holder is removed, the fields cleared, WebView
        /// told the view is gone and Portrait restored.
        /// </summary>
        public override void OnHideCustomView()
        {
            if (mCustomView == null)
                return;

            setFullscreen(false);

            FrameLayout decor = (FrameLayout)mActivity.Window.DecorView;
            decor.RemoveView(mFullscreenContainer);
            mFullscreenContainer = null;
            mCustomView = null;
            mCustomViewCallback.OnCustomViewHidden();
            mActivity.RequestedOrientation = mOriginalOrientation;
        }

        /// <summary>
        /// Enabling adds the Fullscreen flag to the window attributes. Disabling clears it, shows
        /// the video view's system UI when one is set, writes a fixed set of layout flags and, on
        /// API 23 and later, sets the status bar color.
        /// </summary>
        private void setFullscreen(bool enabled)
        {
            Android.Views.Window win = mActivity.Window;
            WindowManagerLayoutParams winParams = win.Attributes;
            if (enabled)
            {
                winParams.Flags |= WindowManagerFlags.Fullscreen;
                win.Attributes = winParams;
            }
            else
            {
                win.ClearFlags(WindowManagerFlags.Fullscreen);
                if (mCustomView != null)
                    mCustomView.SystemUiVisibility = StatusBarVisibility.Visible;


                // Assigning rather than OR-ing drops whatever other flags winParams held before
                // the attributes are written back.
                winParams.Flags = WindowManagerFlags.DrawsSystemBarBackgrounds | WindowManagerFlags.SplitTouch | WindowManagerFlags.LayoutInsetDecor | WindowManagerFlags.LayoutInScreen;
                win.AddFlags(winParams.Flags);
                win.Attributes = winParams;


                if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                    win.SetStatusBarColor(Color.ParseColor("#BF3E42"));

            }
        }

        /// <summary>
        /// Shows the page's alert text in a non-cancelable dialog whose only button confirms the
        /// JsResult, so the page's script waits until it is tapped. Returning true tells the
        /// WebView the alert is handled here.
        /// </summary>
        public override bool OnJsAlert(WebView view, string url, string message, JsResult result)
        {

            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(mActivity);
            Android.App.AlertDialog dialog = alert.Create();
            dialog.SetTitle("경고");
            dialog.SetIcon(global::Android.Resource.Drawable.IcDialogAlert);
            dialog.SetMessage(message);
            dialog.SetCancelable(false);

            dialog.SetButton("확인", delegate (object sender, DialogClickEventArgs ev)
            {
                result.Confirm();
            });

            dialog.Show();
            return true;
        }
    }

    /// <summary>
    /// Black holder for full-screen video; it consumes every touch that reaches it, so views
    /// beneath it in the decor view get none.
    /// </summary>
    public class NewsFullscreenHolder : FrameLayout
    {
        public NewsFullscreenHolder(Context context) : base(context)
        {
            this.SetBackgroundColor(Color.Black);
        }

        public override bool OnTouchEvent(MotionEvent evt)
        {
            return true;
        }
    }
}
