/*
 * Hosts the app's main screen: a WebView loads the home page from a configured URL, while native
 * action bar and bottom bar buttons open overlay fragments or switch to other activities.
 * Fragments are layered over the page by tag (SERMONVIEW, MACCHAIN, NOTICEVIEW, NEWSVIEW,
 * SERIESSERMONLIST, and the OPACITY/MENUFRAG pair), and the back key unwinds whichever one is
 * present, then rebuilds the main action bar and reruns the resume logic. CommonWebView,
 * CommonFullscreenContainer and CommonCustomViewCallback are not declared in this class; OnCreate
 * assigns the first, and the back handler reads the other two. OnCreate must run before the bottom
 * bar wiring, since it sets the layout those buttons come from.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;

using Android.Animation;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;

using Java.Interop;
using Java.Lang;
using Java.Util;

using Share.Items;

using Xamarin.Essentials;

using Lanraria.CommonCodes;
using Lanraria.Fragments;

namespace Lanraria.Activitys
{
    /// <summary>
    /// Portrait is fixed, and orientation and screen-size changes are declared as handled by the
    /// activity, so Android does not recreate it (and its loaded WebView) on those changes.
    /// </summary>
    [Activity(Label = "새빛공동체", NoHistory = false, Theme = "@style/MyTheme.Base", Icon = "@drawable/icon", ConfigurationChanges = (ConfigChanges.ScreenSize | ConfigChanges.Orientation), ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainTitleActivity : BaseActivity
    {
        public const string TAG = "MainTitleActivity";

        /// <summary>
        /// Public entry point that the back handlers in this class use to rebuild the main action
        /// bar through SetActionBar.
        /// </summary>
        public void actionbarSet()
        {
            SetActionBar();
        }

        /// <summary>
        /// Replaces the main action bar with the series-list variant; its back button undoes that
        /// by removing the SERIESSERMONLIST fragment and rebuilding the main bar.
        /// </summary>
        public void SeriesactionBarSet()
        {
            SupportActionBar.SetDisplayShowCustomEnabled(true);
            SupportActionBar.SetCustomView(Resource.Layout.MainActionBarCustom1);
            SupportActionBar.Elevation = 0;

            // The buttons are looked up only after SetCustomView, because they belong to the
            // custom action bar layout just inflated; looking them up earlier would return null.
            ImageButton actionBackBtn = FindViewById<ImageButton>(Resource.Id.actionBackBtn);
            ImageButton bcsearch_menu_btn = FindViewById<ImageButton>(Resource.Id.bcsearch_menu_btn);

            actionBackBtn.Click += delegate
            {
                // Removes the fragment, then pops the back stack synchronously so the stack is
                // settled before the main action bar is rebuilt.
                AndroidX.Fragment.App.Fragment fragment = SupportFragmentManager.FindFragmentByTag("SERIESSERMONLIST");
                LayoutNavigation.BaseRemoveFragment(this, fragment);
                SupportFragmentManager.PopBackStackImmediate();
                actionbarSet();
            };

            bcsearch_menu_btn.Click += delegate
            {
                Intent intent = new Intent(this, typeof(TotalSermonSearchActivity));
                StartActivity(intent);
                OverridePendingTransition(Resource.Animation.left2main_anim, Resource.Animation.main2left_anim);
                // Finishing here means the search screen replaces the main screen rather than
                // stacking on top of it.
                Finish();

            };

        }

        /// <summary>
        /// Returns true only when Play services report Success. For an error the user can resolve
        /// it just returns false; for any other error it also finishes this activity before
        /// returning false.
        /// </summary>
        public bool IsPlayServicesAvailable()
        {
            string msg = string.Empty;
            var code = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (code != ConnectionResult.Success)
            {
                if (GoogleApiAvailability.Instance.IsUserResolvableError(code))
                    msg = GoogleApiAvailability.Instance.GetErrorString(code);
                else
                {
                    msg = "Sorry, this device is not supported";
                    Finish();
                }

                return false;
            }
            else
            {
                msg = "Google Play Services is available.";
                return true;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            NetworkInfo networkInfo = Util.GetConnectionStatus(this);
            // A null NetworkInfo counts as offline, as does one that exists but reports not
            // connected.
            bool isConnected = networkInfo != null && networkInfo.IsConnected;

            // The offline path does not stop setup: the toast, FinishAffinity and process kill are
            // scheduled on a background task, so the rest of OnCreate still runs and the page
            // starts loading during that one-second wait.
            if (!isConnected)
            {
                // 토스트는 1초 후에 나와야 나온다;

                Task.Run(() =>
                {
                    // 1초 후에 실행하도록 잠시 대기한 후 토스트를 띄워줌
                    System.Threading.Thread.Sleep(1000);

                    // Toast and finishing must happen on the UI thread; killing the process after
                    // FinishAffinity ends the app entirely rather than leaving it alive in the
                    // background.
                    RunOnUiThread(() =>
                    {
                        Toast.MakeText(this, "LTE/Wifi 연결 후 다시 실행 해주세요.", ToastLength.Short).Show();
                        this.FinishAffinity();
                        Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                    });
                });
            }

            // The layout must be set before any FindViewById call, including the ones inside
            // SetBottomMenuBar below.
            SetContentView(Resource.Layout.MainWebview);

            // The WebView is kept in CommonWebView so the scroll-to-top button in SetBottomMenuBar
            // can reach it later.
            var webview = CommonWebView = FindViewById<WebView>(Resource.Id.mywebview);

            webview.Settings.JavaScriptEnabled = true; // JavaScript를 사용할 수 있도록 설정
            webview.Settings.DomStorageEnabled = true; // 로컬 스토리지를 사용할 수 있도록 설정(HTML5에서 데이터 저장을 가능하게 함)
            webview.Settings.CacheMode = CacheModes.NoCache; // 웹 캐시 사용설정
            webview.Settings.SetRenderPriority(WebSettings.RenderPriority.High); // 렌더링 우선순위

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat) // API 레벨 19 (kitkat)이상에서만 GPU 가속을 활성화 할 수 있다.
                webview.SetLayerType(LayerType.Hardware, null); // GPU 가속 설정                
            else
                webview.SetLayerType(LayerType.Software, null);  // SOFTWARE 타입으로 가속을 사용하지 않도록 합니다.

            webview.Settings.SetSupportZoom(false); // 줌 인/아웃 설정
            webview.Settings.UseWideViewPort = false; // 웹뷰에서 사용하는 와이드 포트를 설정
            webview.Settings.SetSupportMultipleWindows(false); // 웹뷰에서 다중 윈도우 지원 모드를 사용하지 않도록 합니다.
            webview.Settings.LoadWithOverviewMode = true; // 웹페이지의 원래 크기에 맞춤 으로 받는다.
            webview.Settings.SetAppCacheEnabled(true); // 캐시 사용 설정
            webview.Settings.SetPluginState(WebSettings.PluginState.On);
            webview.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn); //텍스트 줄바꿈 현상

            webview.SetWebViewClient(new MainWebViewClient(this));
            webview.SetWebChromeClient(new WebChromeClient());

            // The page learns the device class from the query string: a tablet idiom loads
            // .../Default.aspx?userAgent=pad, every other idiom loads
            // .../Default.aspx?userAgent=phone.
            string deviceType = "phone";
            if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
                deviceType = "pad";

            webview.LoadUrl(Resources.GetString(Resource.String.MainUrl) + "/Default.aspx?userAgent=" + deviceType);

            SetBottomMenuBar();

            BackPressClose();

        }

        public void actionBarShow()
        {
            SupportActionBar.Show();
        }

        /// <summary>
        /// Calls the activity's own OnResume directly, rerunning its resume logic without a real
        /// lifecycle transition; the back handlers use it after closing an overlay fragment.
        /// </summary>
        public void WebViewResume()
        {
            OnResume();
        }

        #region WebView 이벤트
        public void noticeRoll()
        {
        }

        /// <summary>
        /// Expects caret-separated parts: part 1 becomes the shared text and part 2 the subject,
        /// while part 0 is ignored. For "a^b^c" the text is "b" and the subject "c"; input with
        /// fewer than three parts throws IndexOutOfRangeException before the chooser opens.
        /// </summary>
        public async void ShareLink(string url)
        {
            Intent intent = new Intent(Intent.ActionSend);
            intent.SetType("text/plain");
            string[] getstr = url.Split('^');
            intent.PutExtra(Intent.ExtraSubject, getstr[2]);//이메일 등으로 보낼 때 필요 (ACTION_SEND) -> 해당 인자는 제목에 해당
            intent.PutExtra(Intent.ExtraText, getstr[1]);
            Intent intentChooser = Intent.CreateChooser(intent, "공유");
            this.StartActivityForResult(intentChooser, 0);
        }

        #endregion

        #region 하드웨어 뒤로가기 이벤트
        /// <summary>
        /// Checks tagged fragments in a fixed priority: sermon view, MACCHAIN, notice view, news
        /// view, series list, then the OPACITY overlay. Each of the first five is handled only when
        /// no OPACITY fragment exists, so an open menu is always closed first; with none of them
        /// present the press goes to CommonBackPressCloseHandler.
        /// </summary>
        public override void OnBackPressed()
        {
            AndroidX.Fragment.App.Fragment sermonView = SupportFragmentManager.FindFragmentByTag("SERMONVIEW");
            AndroidX.Fragment.App.Fragment macChain = SupportFragmentManager.FindFragmentByTag("MACCHAIN");
            AndroidX.Fragment.App.Fragment noticeView = SupportFragmentManager.FindFragmentByTag("NOTICEVIEW");
            AndroidX.Fragment.App.Fragment newsView = SupportFragmentManager.FindFragmentByTag("NEWSVIEW");
            AndroidX.Fragment.App.Fragment seriesList = SupportFragmentManager.FindFragmentByTag("SERIESSERMONLIST");
            AndroidX.Fragment.App.Fragment opacityFragment = SupportFragmentManager.FindFragmentByTag("OPACITY");

            if (sermonView != null && opacityFragment == null)
            {
                // In landscape the back key leaves the fullscreen custom view instead of closing
                // the fragment: it clears Fullscreen, restores the normal window layout flags,
                // removes CommonFullscreenContainer from the decor view, signals
                // CommonCustomViewCallback that the custom view is hidden, then forces portrait.
                if (sermonView.Activity.RequestedOrientation == ScreenOrientation.Landscape)
                {
                    View fragmentView = sermonView.View;
                    var backToScreenOrientation = ScreenOrientation.Portrait;
                    var window = sermonView.Activity.Window;
                    var layout = window.Attributes;
                    window.ClearFlags(WindowManagerFlags.Fullscreen);
                    if (fragmentView != null) fragmentView.SystemUiVisibility = StatusBarVisibility.Visible;
                    layout.Flags = WindowManagerFlags.LayoutInScreen | WindowManagerFlags.LayoutInsetDecor | WindowManagerFlags.SplitTouch | WindowManagerFlags.DrawsSystemBarBackgrounds;
                    window.AddFlags(layout.Flags);
                    window.Attributes = layout;
                    // The status bar color is set only on API 23 (M) and above; older devices keep
                    // whatever color they had.
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.M) window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#BF3E42"));
                    FrameLayout decor = (FrameLayout)sermonView.Activity.Window.DecorView;
                    decor.RemoveView(CommonFullscreenContainer);
                    CommonFullscreenContainer = null;
                    fragmentView = null;
                    CommonCustomViewCallback.OnCustomViewHidden();
                    sermonView.Activity.RequestedOrientation = backToScreenOrientation;
                }
                else
                {
                    LayoutNavigation.BaseRemoveFragment(this, sermonView);
                    // The inclusive pop removes the SERMONVIEW entry and every entry above it on
                    // the back stack, not just the top one.
                    SupportFragmentManager.PopBackStackImmediate("SERMONVIEW", (int)PopBackStackFlags.Inclusive);
                    actionbarSet();
                    // After closing, the main action bar is rebuilt and the resume logic rerun,
                    // the same pair every non-landscape closing branch uses.
                    WebViewResume();
                }
            }
            else if (macChain != null && opacityFragment == null)
            {
                // MACCHAIN and NOTICEVIEW have no landscape handling; back always closes them.
                LayoutNavigation.BaseRemoveFragment(this, macChain);
                SupportFragmentManager.PopBackStackImmediate("MACCHAIN", (int)PopBackStackFlags.Inclusive);
                actionbarSet();
                WebViewResume();
            }
            else if (noticeView != null && opacityFragment == null)
            {
                LayoutNavigation.BaseRemoveFragment(this, noticeView);
                SupportFragmentManager.PopBackStackImmediate("NOTICEVIEW", (int)PopBackStackFlags.Inclusive);
                actionbarSet();
                WebViewResume();
            }
            else if (newsView != null && opacityFragment == null)
            {

                // Same fullscreen exit as the sermon view branch, applied through the news
                // fragment's activity and window.
                if (newsView.Activity.RequestedOrientation == ScreenOrientation.Landscape)
                {
                    View fragmentView = newsView.View;
                    var backToScreenOrientation = ScreenOrientation.Portrait;
                    var window = newsView.Activity.Window;
                    var layout = window.Attributes;
                    window.ClearFlags(WindowManagerFlags.Fullscreen);
                    if (fragmentView != null) fragmentView.SystemUiVisibility = StatusBarVisibility.Visible;
                    layout.Flags = WindowManagerFlags.LayoutInScreen | WindowManagerFlags.LayoutInsetDecor | WindowManagerFlags.SplitTouch | WindowManagerFlags.DrawsSystemBarBackgrounds;
                    window.AddFlags(layout.Flags);
                    window.Attributes = layout;
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.M) window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#BF3E42"));
                    FrameLayout decor = (FrameLayout)newsView.Activity.Window.DecorView;
                    decor.RemoveView(CommonFullscreenContainer);
                    CommonFullscreenContainer = null;
                    fragmentView = null;
                    CommonCustomViewCallback.OnCustomViewHidden();
                    newsView.Activity.RequestedOrientation = backToScreenOrientation;
                }
                else
                {
                    LayoutNavigation.BaseRemoveFragment(this, newsView);
                    SupportFragmentManager.PopBackStackImmediate("NEWSVIEW", (int)PopBackStackFlags.Inclusive);
                    actionbarSet();
                    WebViewResume();
                }
            }
            else if (seriesList != null && opacityFragment == null)
            {
                // Same fullscreen exit again, this time for the series list fragment.
                if (seriesList.Activity.RequestedOrientation == ScreenOrientation.Landscape)
                {
                    View fragmentView = seriesList.View;
                    var backToScreenOrientation = ScreenOrientation.Portrait;
                    var window = seriesList.Activity.Window;
                    var layout = window.Attributes;
                    window.ClearFlags(WindowManagerFlags.Fullscreen);
                    if (fragmentView != null) fragmentView.SystemUiVisibility = StatusBarVisibility.Visible;
                    layout.Flags = WindowManagerFlags.LayoutInScreen | WindowManagerFlags.LayoutInsetDecor | WindowManagerFlags.SplitTouch | WindowManagerFlags.DrawsSystemBarBackgrounds;
                    window.AddFlags(layout.Flags);
                    window.Attributes = layout;
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.M) window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#BF3E42"));
                    FrameLayout decor = (FrameLayout)seriesList.Activity.Window.DecorView;
                    decor.RemoveView(CommonFullscreenContainer);
                    CommonFullscreenContainer = null;
                    fragmentView = null;
                    CommonCustomViewCallback.OnCustomViewHidden();
                    seriesList.Activity.RequestedOrientation = backToScreenOrientation;
                }
                else
                {
                    LayoutNavigation.BaseRemoveFragment(this, seriesList);
                    SupportFragmentManager.PopBackStackImmediate("SERIESSERMONLIST", (int)PopBackStackFlags.Inclusive);
                    actionbarSet();
                    WebViewResume();
                }
            }
            else if (opacityFragment != null)
            {
                // The menu consists of two fragments, the OPACITY overlay and MENUFRAG; both are
                // removed and both back stack entries popped, so one back press closes the whole
                // menu.
                LayoutNavigation.BaseRemoveFragment(this, opacityFragment);
                AndroidX.Fragment.App.Fragment menuFrag = SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                LayoutNavigation.BaseRemoveFragment(this, menuFrag);
                SupportFragmentManager.PopBackStackImmediate("OPACITY", (int)PopBackStackFlags.Inclusive);
                SupportFragmentManager.PopBackStackImmediate("MENUFRAG", (int)PopBackStackFlags.Inclusive);

                WebViewResume();
            }
            else
            {
                // With no overlay open, the press goes to the shared close handler;
                // base.OnBackPressed is never called, so the activity does not finish by default
                // here.
                CommonBackPressCloseHandler.onBackPressed();
            }
        }
        #endregion

        /// <summary>
        /// Pulls one value out of a flat JSON-like string by text search rather than parsing:
        /// quotes are stripped, the first "name:" is located, and the text up to the next comma is
        /// kept with the key removed and trimmed. For {"State":"2","ReturnCode":"0"} and State:
        /// stripped {State:2,ReturnCode:0}, tail State:2,ReturnCode:0}, cut State:2, result "2". A
        /// missing key returns an empty string; a value with no comma after it makes Substring
        /// throw.
        /// </summary>
        private string GetItemValue(string data, string name)
        {
            string filteredData = data.Replace("\"", "");

            // SELECT DATA INDEX
            string key = string.Format("{0}:", name);
            if (filteredData.IndexOf(key) < 0)
                return string.Empty;
            string itemValue = filteredData.Substring(filteredData.IndexOf(key));
            itemValue = itemValue.Substring(0, itemValue.IndexOf(",")).Replace(key, "").Trim();

            return itemValue;
        }


        #region public member function
        /// <summary>
        /// Installs the main custom action bar, asks the ONAIR service for the broadcast state, and
        /// wires the menu, on-air, off-air and search buttons. Each closing back handler calls this
        /// again to restore the bar.
        /// </summary>
        public override void SetActionBar()
        {
            SupportActionBar.SetDisplayShowCustomEnabled(true);
            SupportActionBar.SetCustomView(Resource.Layout.MainActionBarCustom);
            SupportActionBar.Elevation = 0;

            ImageButton menuBtn = FindViewById<ImageButton>(Resource.Id.menuOpen);

            ImageButton onairbtn = FindViewById<ImageButton>(Resource.Id.online);
            ImageButton offairbtn = FindViewById<ImageButton>(Resource.Id.offonline);

            ImageButton scsearch_menu_btn = FindViewById<ImageButton>(Resource.Id.scsearch_menu_btn);

            // The callback receives raw text from the service and only State decides the UI: "2"
            // shows the on-air button and hides the off-air one; any other value, including the
            // empty string from a missing key, shows the off-air button instead.
            var createItems = GetItemsAsync.Create((string dataitems) =>
            {
                string state = GetItemValue(dataitems, "State");
                string ReturnCode = GetItemValue(dataitems, "ReturnCode");

                // View visibility must change on the UI thread, so the update is posted there
                // rather than done on whatever thread runs the callback.
                RunOnUiThread(() =>
                {
                    if (state == "2")
                    {
                        onairbtn.Visibility = ViewStates.Visible;
                        offairbtn.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        onairbtn.Visibility = ViewStates.Gone;
                        offairbtn.Visibility = ViewStates.Visible;
                    }
                });

            });

            // Until this request answers, both air buttons keep the visibility the layout gives
            // them.
            createItems.GetService(ITEMSTYPE.ONAIR);

            menuBtn.Click += delegate
            {
                RunOnUiThread(() =>
                {
                    AndroidX.Fragment.App.Fragment fragment = SupportFragmentManager.FindFragmentByTag("MENUFRAG");

                    // Opening is skipped when MENUFRAG already exists, so repeated taps do not
                    // stack duplicate menus; the OPACITY overlay is added first, then the menu,
                    // both under the tags OnBackPressed looks for.
                    if (fragment == null)
                    {
                        Bundle bundle = new Bundle();
                        bundle.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<OpacityFragment>(this, bundle, "OPACITY");

                        Bundle bundle3 = new Bundle();
                        bundle3.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<MenuFragment>(this, bundle3, "MENUFRAG");
                    }
                });
            };

            // Both air buttons lead to the same place, IntroActivity with TYPE 12, and finish this
            // activity; the broadcast state only decides which of them is visible.
            onairbtn.Click += delegate
            {
                RunOnUiThread(() =>
                {
                    Intent intent = new Intent(this, typeof(IntroActivity));
                    intent.PutExtra("TYPE", 12);
                    StartActivity(intent);
                    OverridePendingTransition(Resource.Animation.left2main_anim, Resource.Animation.main2left_anim);
                    Finish();
                });
            };

            offairbtn.Click += delegate
            {
                RunOnUiThread(() =>
                {
                    Intent intent = new Intent(this, typeof(IntroActivity));
                    intent.PutExtra("TYPE", 12);
                    StartActivity(intent);
                    OverridePendingTransition(Resource.Animation.left2main_anim, Resource.Animation.main2left_anim);
                    Finish();
                });
            };

            // Same as the series bar's search button: opens the sermon search and finishes this
            // activity.
            scsearch_menu_btn.Click += delegate
            {
                RunOnUiThread(() =>
                {
                Intent intent = new Intent(this, typeof(TotalSermonSearchActivity));
                    StartActivity(intent);
                    OverridePendingTransition(Resource.Animation.left2main_anim, Resource.Animation.main2left_anim);
                    Finish();
                });
            };

        }

        /// <summary>
        /// Wires the bottom bar; the MainWebview layout must already be set, since both buttons are
        /// found in it.
        /// </summary>
        public override void SetBottomMenuBar()
        {
            ImageButton newsBtn = FindViewById<ImageButton>(Resource.Id.newsmenu);
            ImageButton uptopBtn = FindViewById<ImageButton>(Resource.Id.uptop);

            newsBtn.Click += delegate
            {
                AndroidX.Fragment.App.Fragment fragment = SupportFragmentManager.FindFragmentByTag("MENUFRAG");

                if (fragment == null)
                {
                    // Unlike the action bar menu, the overlay here gets no bundle and the menu
                    // opens with PAGETYPE NEWS instead of MAIN.
                    LayoutNavigation.BaseFragmentMove<OpacityFragment>(this, "OPACITY");
                    Bundle bundle = new Bundle();
                    bundle.PutString("PAGETYPE", "NEWS");
                    LayoutNavigation.BaseFragmentMove<MenuFragment>(this, bundle, "MENUFRAG");
                }

            };
            uptopBtn.Click += delegate
            {
                // Animates the WebView's scrollY property from its current offset to 0 over 500
                // ms; from ScrollY 1200 it scrolls smoothly to the top in half a second, with
                // ObjectAnimator calling the view's scroll setter by property name.
                ObjectAnimator anim = ObjectAnimator.OfInt(CommonWebView, "scrollY", new int[] { CommonWebView.ScrollY, 0 });
                anim.SetDuration(500);
                anim.Start();
            };
        }

        #endregion
    }
}
