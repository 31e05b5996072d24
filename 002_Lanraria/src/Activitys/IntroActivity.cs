/*
 * Shows one of several remote church pages in a portrait WebView and manages back navigation
 * across the overlays and fragments stacked over it. The page is chosen by the integer TYPE extra
 * of the starting intent, which defaults to 1. OnCreate configures the WebView, loads the page for
 * TYPE and records TYPE in ViewType; SetActionBar reads the same extra to pick a matching custom
 * action bar. OnBackPressed uses ViewType to decide, in order, whether to close the menu overlay,
 * leave fullscreen video, drop a page-specific fragment or return to MainTitleActivity. The bottom
 * bar's back button calls OnBackPressed, so both routes share these rules.
 */
using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using System;
using System.Web;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Lanraria.CommonCodes;
using Lanraria.Fragments;
using Android.Views;
using Android.Graphics; 
using Android.Animation;

namespace Lanraria.Activitys
{
/// <summary>
/// Rotation is handled in place rather than by recreating the activity. ViewType, the WebView page
/// and any fullscreen state therefore survive when the orientation is switched at runtime.
/// </summary>
[Activity(Label = "새벽공동체",
          Theme = "@style/MyTheme.Base",
          ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize,
          ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]

public class IntroActivity : BaseActivity
{
    /// <summary>
    /// Copy of the TYPE extra made in OnCreate, which OnBackPressed branches on. TYPE 8 and 12 get
    /// extra handling, TYPE 1 adds the fullscreen check, and all other values share the default
    /// path.
    /// </summary>
    private int ViewType = 0;

    #region 액션바 설정
    /// <summary>
    /// Restores the default custom bar (actionbar_2, the same layout SetActionBar uses for TYPE 8)
    /// after OnBackPressed removes the MACCHAIN fragment. Setting a custom view by resource id
    /// inflates new buttons, so the click handlers are attached again to those new instances.
    /// </summary>
    public void actionbarSet()
    {
        SupportActionBar.SetDisplayShowCustomEnabled(true);
        SupportActionBar.SetCustomView(Lanraria.Resource.Layout.actionbar_2);  //기본 액션바
        SupportActionBar.Elevation = 0;

        var ActionBar_Back = FindViewById<ImageButton>(Lanraria.Resource.Id.actionbar_back);
        var ActionBar_Option = FindViewById<ImageButton>(Lanraria.Resource.Id.actionbar_option);

        // Opens the menu only when none tagged MENUFRAG exists, adding the OPACITY overlay first
        // and then the menu, both with PAGETYPE MAIN. OnBackPressed removes the pair together.
        ActionBar_Back.Click += (s, e) =>
        {
            RunOnUiThread(() =>
            {
                var menuFragment = SupportFragmentManager.FindFragmentByTag("MENUFRAG");

                if (menuFragment == null)
                {
                    Bundle opacityBundle = new Bundle();
                    opacityBundle.PutString("PAGETYPE", "MAIN");
                    LayoutNavigation.BaseFragmentMove<OpacityFragment>(this, opacityBundle, "OPACITY");

                    Bundle bundle = new Bundle();
                    bundle.PutString("PAGETYPE", "MAIN");
                    LayoutNavigation.BaseFragmentMove<MenuFragment>(this, bundle, "MENUFRAG");
                }
            });
        };

        // Replaces this activity with TotalSermonSearchActivity using a fade. Because this
        // activity is finished, going back from the search does not return to this page.
        ActionBar_Option.Click += (s, e) =>
        {
            RunOnUiThread(() =>
            {
                var intent = new Android.Content.Intent(this, typeof(TotalSermonSearchActivity));
                this.StartActivity(intent);
                this.OverridePendingTransition(Lanraria.Resource.Animation.abc_fade_in, Lanraria.Resource.Animation.abc_fade_out);
                this.Finish();
            });
        };
    }

    #endregion

    /// <summary>
    /// Same wiring as actionbarSet but with the live-broadcast bar layout. OnBackPressed calls it
    /// after removing the ONAIRYOUTUBE fragment, so the TYPE 12 bar reappears with working buttons.
    /// </summary>
    public void onAiractionBarset()
    {
        SupportActionBar.SetDisplayShowCustomEnabled(true);
        SupportActionBar.SetCustomView(Lanraria.Resource.Layout.actionbar_onair);  //생방송용 액션바
        SupportActionBar.Elevation = 0;

        var ActionBar_Back = FindViewById<ImageButton>(Lanraria.Resource.Id.actionbar_back);
        var ActionBar_Option = FindViewById<ImageButton>(Lanraria.Resource.Id.actionbar_option);

        ActionBar_Back.Click += (s, e) =>
        {
            RunOnUiThread(() =>
            {
                var menuFragment = SupportFragmentManager.FindFragmentByTag("MENUFRAG");

                if (menuFragment == null)
                {
                    Bundle opacityBundle = new Bundle();
                    opacityBundle.PutString("PAGETYPE", "MAIN");
                    LayoutNavigation.BaseFragmentMove<OpacityFragment>(this, opacityBundle, "OPACITY");

                    Bundle bundle = new Bundle();
                    bundle.PutString("PAGETYPE", "MAIN");
                    LayoutNavigation.BaseFragmentMove<MenuFragment>(this, bundle, "MENUFRAG");

                }
            });
        };

        ActionBar_Option.Click += (s, e) =>
        {
            RunOnUiThread(() =>
            {
                var intent = new Android.Content.Intent(this, typeof(TotalSermonSearchActivity));
                this.StartActivity(intent);
                this.OverridePendingTransition(Lanraria.Resource.Animation.abc_fade_in, Lanraria.Resource.Animation.abc_fade_out);
                this.Finish();
            });
        };
    }

    public void actionBarShow()
    {
        SupportActionBar.Show(); 
    } 
     
    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        SetContentView(Lanraria.Resource.Layout.baseLayout_1);

        #region 변수 선언

        var progressBar = FindViewById<ProgressBar>(Lanraria.Resource.Id.mProgressBar);
        progressBar.Activated = true;
        progressBar.Clickable = true;
        progressBar.Visibility = ViewStates.Visible;

        // Also stored in CommonWebView, which BottomNavTop_Click animates.
        var webView = CommonWebView = FindViewById<WebView>(Lanraria.Resource.Id.CommonWebView);
        webView.Visibility = ViewStates.Invisible;
        webView.SetFitsSystemWindows(true);
        webView.Settings.CacheMode = CacheModes.NoCache;
        webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);

        // Uses hardware layers from KitKat up and software layers below.
        if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
        { webView.SetLayerType(LayerType.Hardware, null); }
        else
        { webView.SetLayerType(LayerType.Software, null); }

        webView.Settings.JavaScriptEnabled = true;
        webView.Settings.SetPluginState(WebSettings.PluginState.OnDemand);
        webView.Settings.SetSupportMultipleWindows(false);
        webView.Settings.UseWideViewPort = false;
        webView.Settings.LoadWithOverviewMode = true;
        webView.Settings.SetAppCacheEnabled(true);
        webView.Settings.DomStorageEnabled = true;
        webView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);
        webView.SetWebViewClient(new IntroWebViewClient(this));
        webView.SetWebChromeClient(new IntroWebChromeClient(this));
        #endregion

        var networkInfo = Util.GetConnectionStatus(this);
        var isOnline = networkInfo != null && networkInfo.IsConnected;

        // If the extra is absent the value is 1, so the activity behaves as TYPE 1.
        var TYPE = Intent.GetIntExtra("TYPE", 1);
        ViewType = TYPE;

        // Each case appends a fixed path to the CommonURL resource; for example, TYPE 6 loads
        // CommonURL + "/Meditation/ToDayQT.aspx?Type=4". Values outside 1 to 16 match no case and
        // load no page.
        switch (TYPE)
        {
            case 1: // 교회소개
                webView.LoadUrl(Resources.GetString(Lanraria.Resource.String.CommonURL) + "/Intro/Intro.aspx");
                break;

            case 2:  //오시는길
                webView.LoadUrl(Resources.GetString(Lanraria.Resource.String.CommonURL) + "/Intro/Map.aspx");
                break;

            case 3:  //부서소개
                webView.LoadUrl(Resources.GetString(Lanraria.Resource.String.CommonURL) + "/Intro/ExNumber.aspx");
                break;

            case 4:  //예배시간
                webView.LoadUrl(Resources.GetString(Lanraria.Resource.String.CommonURL) + "/Intro/WorshipSchedule.aspx");
                break;

            case 5:  //방송국 스케쥴
                webView.LoadUrl(Resources.GetString(Lanraria.Resource.String.CommonURL) + "/Intro/LiveSchedule.aspx");
                break;

            case 6:  //오늘의 QT
                webView.LoadUrl(Resources.GetString(Lanraria.Resource.String.CommonURL) + "/Meditation/ToDayQT.aspx?Type=4");
                break;

            case 7:  //가정예배
                webView.LoadUrl(Resources.GetString(Lanraria.Resource.String.CommonURL) + "/Meditation/FamilyWorship.aspx");
                break;

            case 8:  //Daily Mac-Chain
                webView.LoadUrl(Resources.GetString(Lanraria.Resource.String.CommonURL) + "/Meditation/ToDayMacChain.aspx");
                break;

            case 9:  //웨스트 민스터 소요리
                webView.LoadUrl(Resources.GetString(Lanraria.Resource.String.CommonURL) + "/Meditation/Westminster.aspx");
                break;

            case 10:  //기도요청
                webView.LoadUrl(Resources.GetString(Lanraria.Resource.String.CommonURL) + "/Community/PrayRequest.aspx");
                break;

            case 11:  //자유게시판
                webView.LoadUrl(Resources.GetString(Lanraria.Resource.String.CommonURL) + "/Community/Comment.aspx");
                break;

            case 12:  //생방송
                webView.LoadUrl(Resources.GetString(Lanraria.Resource.String.CommonURL) + "/OnAir.aspx");
                break;

            case 13:  //목양게시판
                webView.LoadUrl(Resources.GetString(Lanraria.Resource.String.CommonURL) + "/Office/QnA.aspx");
                break;

            case 14:  //교리문답
                webView.LoadUrl(Resources.GetString(Lanraria.Resource.String.CommonURL) + "/Meditation/Catechism.aspx");
                break;

            case 15:  //대관실예약
                webView.LoadUrl(Resources.GetString(Lanraria.Resource.String.CommonURL) + "/Office/ApplyRoom.aspx");
                break;

            case 16:  //배움터
                webView.LoadUrl(Resources.GetString(Lanraria.Resource.String.CommonURL) + "/Office/Education.aspx");
                break;
        }

        // Runs after SetContentView because FindViewById needs the inflated layout.
        // SetBottomMenuBar is overridden below, so this activity's own version runs.
        SetBottomMenuBar();
        BackPressClose();

    }

    /// <summary>
    /// Animates the WebView's scrollY property from its current value to 0 over 500 ms. For
    /// example, from ScrollY 1200 the page glides to the top in half a second instead of jumping.
    /// </summary>
    private void BottomNavTop_Click(object sender, EventArgs e)
    {
        var webTopScroll = ObjectAnimator.OfInt(CommonWebView, "scrollY", CommonWebView.ScrollY, 0);
        webTopScroll.SetDuration(500);
        webTopScroll.Start();
    }

    /// <summary>
    /// Opens MainTitleActivity with a fade and finishes this activity so it leaves the back stack.
    /// </summary>
    private void BottomNavHome_Click(object sender, EventArgs e)
    {
        Android.Content.Intent intent = new Android.Content.Intent(this, typeof(MainTitleActivity));
        this.StartActivity(intent);
        this.OverridePendingTransition(Lanraria.Resource.Animation.abc_fade_in, Lanraria.Resource.Animation.abc_fade_out);
        this.Finish();
    }

    /// <summary>
    /// Public wrapper that calls OnResume directly. OnBackPressed uses it after leaving the TYPE 12
    /// on-air fragment to rerun the activity's resume logic.
    /// </summary>
    public void IntroActivityResume()
    {
        OnResume();
    }

    /// <summary>
    /// The branches are tested in order and only the first match runs. Every path that finds
    /// nothing to close ends by returning to MainTitleActivity.
    /// </summary>
    public override void OnBackPressed()
    {
        // Looked up once at the start. A non-null OPACITY fragment means the menu overlay is open,
        // and it takes priority in TYPE 1, 12 and the default case. In TYPE 8 it is checked after
        // the MACCHAIN test, which itself requires that no overlay is open.
        var opacityFragment = SupportFragmentManager.FindFragmentByTag("OPACITY");

        switch (ViewType)
        {
            case 8:

                var macChainFragment = SupportFragmentManager.FindFragmentByTag("MACCHAIN");

                // With the MACCHAIN fragment present and no overlay, back removes that fragment
                // and pops the back stack up to and including the MACCHAIN entry. It then rebuilds
                // the default action bar.
                if (macChainFragment != null && opacityFragment == null)
                {
                    LayoutNavigation.BaseRemoveFragment(this, macChainFragment);
                    SupportFragmentManager.PopBackStackImmediate("MACCHAIN", (int)PopBackStackFlags.Inclusive);
                    actionbarSet();
                }
                else if (opacityFragment != null)
                {
                    // Closes the overlay and its menu together: both fragments are removed, then
                    // the back stack is popped through the OPACITY and MENUFRAG entries. Unlike
                    // the other cases, this branch does not rerun OnResume afterwards.
                    LayoutNavigation.BaseRemoveFragment(this, opacityFragment);

                    var menuFragment = SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                    LayoutNavigation.BaseRemoveFragment(this, menuFragment);
                    SupportFragmentManager.PopBackStackImmediate("OPACITY", (int)PopBackStackFlags.Inclusive);
                    SupportFragmentManager.PopBackStackImmediate("MENUFRAG", (int)PopBackStackFlags.Inclusive);
                }
                else
                {
                    // Fallback: pops one back-stack entry and starts MainTitleActivity with
                    // NoAnimation plus NewTask. SetFlags replaces any existing flags and AddFlags
                    // then adds the second one. The activity then fades and finishes.
                    SupportFragmentManager.PopBackStackImmediate();
                    var intent = new Android.Content.Intent(this, typeof(MainTitleActivity));
                    intent.SetFlags(Android.Content.ActivityFlags.NoAnimation);
                    intent.AddFlags(Android.Content.ActivityFlags.NewTask);
                    this.StartActivity(intent);
                    this.OverridePendingTransition(Lanraria.Resource.Animation.abc_fade_in, Lanraria.Resource.Animation.abc_fade_out);
                    this.Finish();
                }
                break;

            case 1:

                if (opacityFragment != null)
                {
                    LayoutNavigation.BaseRemoveFragment(this, opacityFragment);

                    var menuFragment = SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                    LayoutNavigation.BaseRemoveFragment(this, menuFragment);
                    SupportFragmentManager.PopBackStackImmediate("OPACITY", (int)PopBackStackFlags.Inclusive);
                    SupportFragmentManager.PopBackStackImmediate("MENUFRAG", (int)PopBackStackFlags.Inclusive);
                    // Calls OnResume directly after closing the overlay so the resume logic runs
                    // again.
                    OnResume();

                } else if((this.RequestedOrientation) == Android.Content.PM.ScreenOrientation.Landscape) {
                    var decorView = this.Window.DecorView;

                    var win = this.Window;
                    var lp = win.Attributes;

                    // Clears the fullscreen window flag and sets system UI visibility back to
                    // visible so the status and navigation bars return.
                    win.ClearFlags(WindowManagerFlags.Fullscreen);

                    if (decorView != null )
                    {
                        decorView.SystemUiVisibility = (StatusBarVisibility)(SystemUiFlags.Visible); //SystemUiFlags.Visible  
                    }

                    // Overwrites the layout parameters' flags with this fixed set and adds them to
                    // the window, so the window again draws the system bar backgrounds and lays
                    // out within the screen and its insets.
                    lp.Flags = WindowManagerFlags.DrawsSystemBarBackgrounds | WindowManagerFlags.SplitTouch | WindowManagerFlags.LayoutInsetDecor | WindowManagerFlags.LayoutInScreen;

                    win.AddFlags(lp.Flags);
                    win.Attributes = lp;

                    // The status bar colour is set only on API 23 (M) and up; older devices keep
                    // the theme's colour.
                    if (Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
                    {
                        win.SetStatusBarColor(Android.Graphics.Color.ParseColor("#BF3E42"));
                    }

                    // Removes the fullscreen container from the decor view (cast to FrameLayout)
                    // and drops the reference. It then tells the stored CommonCustomViewCallback
                    // that the custom view is hidden, and finally forces portrait again.
                    var rootView = (Android.Widget.FrameLayout)this.Window.DecorView;
                    rootView.RemoveView(CommonFullscreenContainer);
                    CommonFullscreenContainer = null;
                    decorView = null;   
                    CommonCustomViewCallback.OnCustomViewHidden();
                    this.RequestedOrientation = (Android.Content.PM.ScreenOrientation.Portrait);

                }
                else
                {
                    // Same exit to MainTitleActivity as the TYPE 8 fallback.
                    SupportFragmentManager.PopBackStackImmediate();
                    var intent = new Android.Content.Intent(this, typeof(MainTitleActivity));
                    intent.SetFlags(Android.Content.ActivityFlags.NoAnimation);
                    intent.AddFlags(Android.Content.ActivityFlags.NewTask);
                    this.StartActivity(intent);
                    this.OverridePendingTransition(Lanraria.Resource.Animation.abc_fade_in, Lanraria.Resource.Animation.abc_fade_out);
                    this.Finish();
                }
                break;

             case 12:

                    // Fragment for the on-air video. It is checked only after the overlay and
                    // fullscreen cases, so back leaves fullscreen before it closes this fragment.
                    var onAirFragment = SupportFragmentManager.FindFragmentByTag("ONAIRYOUTUBE");

                    if (opacityFragment != null)
                    {
                        LayoutNavigation.BaseRemoveFragment(this, opacityFragment);

                        var menuFragment = SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                        LayoutNavigation.BaseRemoveFragment(this, menuFragment);
                        SupportFragmentManager.PopBackStackImmediate("OPACITY", (int)PopBackStackFlags.Inclusive);
                        SupportFragmentManager.PopBackStackImmediate("MENUFRAG", (int)PopBackStackFlags.Inclusive);
                        OnResume();

                    }
                    else if ((this.RequestedOrientation) == Android.Content.PM.ScreenOrientation.Landscape)
                    {
                        // Same fullscreen teardown as in TYPE 1: flags, system UI, status bar
                        // colour, container removal, callback, then portrait.
                        var decorView = this.Window.DecorView;

                        var win = this.Window;
                        var lp = win.Attributes;

                        win.ClearFlags(WindowManagerFlags.Fullscreen);

                        if (decorView != null)
                        {
                            decorView.SystemUiVisibility = (StatusBarVisibility)(SystemUiFlags.Visible); //SystemUiFlags.Visible  
                        }

                        lp.Flags = WindowManagerFlags.DrawsSystemBarBackgrounds | WindowManagerFlags.SplitTouch | WindowManagerFlags.LayoutInsetDecor | WindowManagerFlags.LayoutInScreen;

                        win.AddFlags(lp.Flags);
                        win.Attributes = lp;

                        if (Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
                        {
                            win.SetStatusBarColor(Android.Graphics.Color.ParseColor("#BF3E42"));
                        }

                        var rootView = (Android.Widget.FrameLayout)this.Window.DecorView;
                        rootView.RemoveView(CommonFullscreenContainer);
                        CommonFullscreenContainer = null;
                        decorView = null;
                        CommonCustomViewCallback.OnCustomViewHidden();
                        this.RequestedOrientation = (Android.Content.PM.ScreenOrientation.Portrait);

                    }
                    else if (onAirFragment != null)
                    {
                        // Removes the video fragment and pops one back-stack entry. It then
                        // restores the live-broadcast action bar and reruns the resume logic
                        // through IntroActivityResume.
                        LayoutNavigation.BaseRemoveFragment(this, onAirFragment);

                        SupportFragmentManager.PopBackStackImmediate();                   
                        onAiractionBarset();
                        IntroActivityResume();
                    }
                    else
                    {
                        // No overlay, fullscreen or video fragment remains, so back returns to
                        // MainTitleActivity.
                        SupportFragmentManager.PopBackStackImmediate();
                        var intent = new Android.Content.Intent(this, typeof(MainTitleActivity));
                        intent.SetFlags(Android.Content.ActivityFlags.NoAnimation);
                        intent.AddFlags(Android.Content.ActivityFlags.NewTask);
                        this.StartActivity(intent);
                        this.OverridePendingTransition(Lanraria.Resource.Animation.abc_fade_in, Lanraria.Resource.Animation.abc_fade_out);
                        this.Finish();
                    }
                    break;

            // Every other TYPE closes the overlay if it is open and otherwise returns to
            // MainTitleActivity.
            default:
                if (opacityFragment != null)
                {
                    LayoutNavigation.BaseRemoveFragment(this, opacityFragment);

                    var menuFragment = SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                    LayoutNavigation.BaseRemoveFragment(this, menuFragment);
                    SupportFragmentManager.PopBackStackImmediate("OPACITY", (int)PopBackStackFlags.Inclusive);
                    SupportFragmentManager.PopBackStackImmediate("MENUFRAG", (int)PopBackStackFlags.Inclusive);
                    OnResume();
                }
                else
                {
                    SupportFragmentManager.PopBackStackImmediate();
                    var intent = new Android.Content.Intent(this, typeof(MainTitleActivity));
                    intent.SetFlags(Android.Content.ActivityFlags.NoAnimation);
                    intent.AddFlags(Android.Content.ActivityFlags.NewTask);
                    this.StartActivity(intent);
                    this.OverridePendingTransition(Lanraria.Resource.Animation.abc_fade_in, Lanraria.Resource.Animation.abc_fade_out);
                    this.Finish();
                }
                break;
        }
    }

    /// <summary>
    /// Reads TYPE again from the intent with the same default of 1, so it agrees with the page
    /// OnCreate loads. TYPE 8 uses actionbar_2 and TYPE 12 uses the on-air layout, which are the
    /// layouts actionbarSet and onAiractionBarset later restore.
    /// </summary>
    public override void SetActionBar()
    {
        #region 변수 생성
        var TYPE = Intent.GetIntExtra("TYPE", 1);
        #endregion

        SupportActionBar.SetDisplayShowCustomEnabled(true);

        switch (TYPE)
        {
            case 1: // 교회소개
                SupportActionBar.SetCustomView(Lanraria.Resource.Layout.actionbar_11);
                break;

            case 2:  //오시는길
                SupportActionBar.SetCustomView(Lanraria.Resource.Layout.actionbar_17);
                break;

            case 3:  //부서소개
                SupportActionBar.SetCustomView(Lanraria.Resource.Layout.actionbar_7);
                break;

            case 4:  //예배시간
                SupportActionBar.SetCustomView(Lanraria.Resource.Layout.actionbar_24);
                break;

            case 5:  //방송국 스케쥴
                SupportActionBar.SetCustomView(Lanraria.Resource.Layout.actionbar_12);
                break;

            case 6:  //오늘의 QT
                SupportActionBar.SetCustomView(Lanraria.Resource.Layout.actionbar_10);
                break;

            case 7:  //가정예배
                SupportActionBar.SetCustomView(Lanraria.Resource.Layout.actionbar_9);
                break;

            case 8:  //Daily Mac-Chain
                SupportActionBar.SetCustomView(Lanraria.Resource.Layout.actionbar_2);
                break;

            case 9:  //웨스트 민스터 소요리
                SupportActionBar.SetCustomView(Lanraria.Resource.Layout.actionbar_23);
                break;

            case 10:  //기도요청
                SupportActionBar.SetCustomView(Lanraria.Resource.Layout.actionbar_18);
                break;

            case 11:  //자유게시판
                SupportActionBar.SetCustomView(Lanraria.Resource.Layout.actionbar_comment);
                break;

            case 12:  //생방송
                SupportActionBar.SetCustomView(Lanraria.Resource.Layout.actionbar_onair);
                break;

            case 13:  //목양게시판
                SupportActionBar.SetCustomView(Lanraria.Resource.Layout.actionbar_19);
                break;

            case 14:  //교리문답 
                SupportActionBar.SetCustomView(Lanraria.Resource.Layout.actionbar_catechism);
                break;

            case 15:  //대관실예약
                SupportActionBar.SetCustomView(Lanraria.Resource.Layout.actionbar_applyroom);
                break;
        }


        SupportActionBar.Elevation = 0;

        var ActionBar_Back = FindViewById<ImageButton>(Lanraria.Resource.Id.actionbar_back);
        var ActionBar_Option = FindViewById<ImageButton>(Lanraria.Resource.Id.actionbar_option);

        // Same menu and search wiring as actionbarSet, attached to the buttons of whichever layout
        // was chosen above.
        ActionBar_Back.Click += (s, e) =>
        {
            RunOnUiThread(() =>
            {
                var menuFragment = SupportFragmentManager.FindFragmentByTag("MENUFRAG");

                if (menuFragment == null)
                {
                    Bundle opacityBundle = new Bundle();
                    opacityBundle.PutString("PAGETYPE", "MAIN");
                    LayoutNavigation.BaseFragmentMove<OpacityFragment>(this, opacityBundle, "OPACITY");

                    Bundle bundle = new Bundle();
                    bundle.PutString("PAGETYPE", "MAIN");
                    LayoutNavigation.BaseFragmentMove<MenuFragment>(this, bundle, "MENUFRAG");
                }
            });
        };

        ActionBar_Option.Click += (s, e) =>
        {
            RunOnUiThread(() =>
            {
                var intent = new Android.Content.Intent(this, typeof(TotalSermonSearchActivity));
                this.StartActivity(intent);
                this.OverridePendingTransition(Lanraria.Resource.Animation.abc_fade_in, Lanraria.Resource.Animation.abc_fade_out);
                this.Finish();
            });
        };
    }    

    /// <summary>
    /// Overridden so this activity's bottom bar scrolls the WebView to the top, goes home, opens
    /// the menu and routes back through OnBackPressed.
    /// </summary>
    public override void SetBottomMenuBar()
    {
        var navTop = FindViewById<ImageButton>(Lanraria.Resource.Id.BottomNavTop);
        var navHome = FindViewById<ImageButton>(Lanraria.Resource.Id.BottomNavHome);
        var navMenu = FindViewById<ImageButton>(Lanraria.Resource.Id.BottomNavMenu);
        var navBack = FindViewById<ImageButton>(Lanraria.Resource.Id.BottomNavBackward);

        navTop.Click += BottomNavTop_Click;
        navHome.Click += BottomNavHome_Click;

        // Guarded by the MENUFRAG tag like the action-bar button. Here, though, the overlay gets
        // no bundle and the menu gets PAGETYPE INTRO instead of MAIN.
        navMenu.Click += (s, e) =>
        {
            var menuFragment = SupportFragmentManager.FindFragmentByTag("MENUFRAG");

            if (menuFragment == null)
            {
                LayoutNavigation.BaseFragmentMove<OpacityFragment>(this, "OPACITY");

                Bundle bundle = new Bundle();
                bundle.PutString("PAGETYPE", "INTRO");
                LayoutNavigation.BaseFragmentMove<MenuFragment>(this, bundle, "MENUFRAG");
            }
        };

        // Sends the bottom back button through the same rules as the hardware back key.
        navBack.Click += (s, e) => OnBackPressed();

    }
}
}
