/*
 * Shows one sermon page in a WebView inside a fragment and returns the user to whichever screen
 * opened it. The fragment reads "TYPE" and "Path" from its arguments, loads the page, and hands
 * "TYPE" to both web clients. "TYPE" later decides how each back action restores the previous
 * action bar and which fragments are resumed. SermonViewWebViewClient intercepts links the page
 * raises and acts on them: media commands, share links, series lists and external apps. It also
 * owns the audio player, which OnDestroy releases through the stored client.
 * SermonViewWebChromeClient moves fullscreen video into a black SermonFullscreenHolder laid over
 * the window's decor view, switches to landscape, and undoes this when the video is hidden.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Android.Animation;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.Fragment.App;
using Lanraria.Activitys;
using Lanraria.CommonCodes;

namespace Lanraria.Fragments
{
    /// <summary>
    /// Fragment that hosts the sermon WebView; viewTYPE, CommonView, CommonWebView and
    /// CommonAppcompat are shared through BaseFragment and are set up in OnCreateView.
    /// </summary>
    public class SermonViewFragment : BaseFragment
    {
        /// <summary>
        /// Kept so OnDestroy can release the audio player that this client creates while handling
        /// page links.
        /// </summary>
        private SermonViewWebViewClient sermonViewWebViewClient;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Inflates the layout, configures and loads the WebView, attaches both clients and wires
        /// the bottom menu; the Arguments bundle must carry "Path", and "TYPE" drives every later
        /// branch.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var sermonView_obj = Arguments;
            // TYPE로 이전 fragment나 activity를 구분처리한다.
            viewTYPE = sermonView_obj.GetString("TYPE");

            var contentView = inflater.Inflate(Resource.Layout.sermonview_struct, container, false);
            CommonView = contentView;
            // A clickable root view keeps taps on empty areas of this fragment from reaching views
            // laid out beneath it.
            contentView.Clickable = true;
            contentView.SetBackgroundColor(Android.Graphics.Color.White);

            ProgressBar pb = contentView.FindViewById<ProgressBar>(Resource.Id.sermonContentProgressBar);
            // The progress bar stays active until SermonViewWebViewClient.OnPageFinished hides it
            // and shows the WebView.
            pb.Activated = true;
            pb.Clickable = false;

            WebView wView = contentView.FindViewById<WebView>(Resource.Id.sermonContent);
            CommonWebView = wView;
            wView.SetFitsSystemWindows(true);
            wView.Settings.JavaScriptEnabled = true;
            wView.Settings.CacheMode = CacheModes.NoCache;
            wView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
            // KitKat and later render the page with a hardware layer; older versions use a
            // software layer and request hardware acceleration on the whole window instead.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                wView.SetLayerType(LayerType.Hardware, null);
            }
            else
            {
                wView.SetLayerType(LayerType.Software, null);
                wView.Settings.SetSupportMultipleWindows(true);
                base.Activity.Window.AddFlags(WindowManagerFlags.HardwareAccelerated);
            }

            // The chrome client gets viewTYPE so it knows which activity class should receive the
            // fullscreen container and callback.
            wView.SetWebChromeClient(new SermonViewWebChromeClient(CommonAppcompat, viewTYPE));
            //웹 뷰의 Setting 값을 주어 터치와 스크롤, CORS 등 관련 처리 요청함.
            wView.Settings.LightTouchEnabled = true;
            wView.Settings.SetPluginState(WebSettings.PluginState.OnDemand);
            // This call comes after the version branch, so it is the value that holds on every
            // version.
            wView.Settings.SetSupportMultipleWindows(false);
            wView.Settings.UseWideViewPort = false;
            wView.Settings.LoadWithOverviewMode = true;
            wView.Settings.SetAppCacheEnabled(true);
            wView.Settings.DomStorageEnabled = true;

            wView.Settings.AllowContentAccess = true;
            wView.Settings.AllowFileAccess = true;

            wView.Settings.AllowFileAccessFromFileURLs = true;
            wView.Settings.AllowUniversalAccessFromFileURLs = true;
            wView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);

            // The loop runs i from 1 up to one below the M code (23), so apiLevel is filled only
            // on API 22 or lower and stays empty on 23 and later.
            string apiLevel = string.Empty;
            //API별로 차이가 발생하여 오작동하는 부분을 개선한다.
            for (var i = 1; i < System.Convert.ToInt16(BuildVersionCodes.M); i++)
            {
                if (Build.VERSION.SdkInt == (BuildVersionCodes)i)
                    apiLevel = i.ToString();
            }
            // Example: API 24 leaves apiLevel empty and Path loads unchanged; API 21 or 22 adds
            // "&API=23"; API 19 adds "&API=19". The suffix starts with '&', so it extends a query
            // string Path already carries.
            if (String.IsNullOrEmpty(apiLevel))
            {
                wView.LoadUrl(sermonView_obj.GetString("Path"));
            }
            else if (System.Convert.ToInt16(apiLevel) == 21 || System.Convert.ToInt16(apiLevel) == 22)
            {
                wView.LoadUrl(sermonView_obj.GetString("Path") + String.Format("&API={0}", "23"));
            }
            else if (System.Convert.ToInt16(apiLevel) < 21)
            {
                wView.LoadUrl(sermonView_obj.GetString("Path") + String.Format("&API={0}", apiLevel));
            }

            // The client is assigned to the field in the same statement so that OnDestroy can
            // later call ReleaseMediaPlayer on it.
            wView.SetWebViewClient(sermonViewWebViewClient = new SermonViewWebViewClient(this, contentView, CommonAppcompat, viewTYPE));
            // Needs CommonView, which is set above, because the bottom buttons are looked up
            // inside the inflated layout.
            SetBottomMenuBar();

            return contentView;
        }  

        public override void OnDestroy()
        {
            // 화면을 떠나면 재생중인 오디오를 해제한다.
            if (sermonViewWebViewClient != null)
                sermonViewWebViewClient.ReleaseMediaPlayer();
            base.OnDestroy();
        }

        /// <summary>
        /// Puts the shared app-name bar on the activity's action bar and wires its back and search
        /// buttons.
        /// </summary>
        public override void SetActionBar()
        {
            CommonAppcompat.SupportActionBar.SetDisplayShowCustomEnabled(true);
            CommonAppcompat.SupportActionBar.SetCustomView(Resource.Layout.totalview_appname);
            CommonAppcompat.SupportActionBar.Elevation = 0;

            ImageButton imgButton_before = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.btnActionBarBefore);
            ImageButton imgButton_search = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.btnActionBarSearch);

            // Back stops page media through the page's ClearMedia function, removes this fragment,
            // pops the "SERMONVIEW" back-stack entry, and then rebuilds the caller's action bar
            // according to viewTYPE.
            imgButton_before.Click += (q, w) =>
            {
                // 뒤로가기 버튼 클릭 시 미디어 재생을 중지한다.
                CommonWebView.EvaluateJavascript("javascript:ClearMedia();", null);
                LayoutNavigation.BaseRemoveFragment(CommonAppcompat, this);
                
                // For "SERIES" the caller is identified by the activity class name, not by
                // viewTYPE; every other type chooses its branch by viewTYPE.
                if (viewTYPE != "SERIES")
                {
                    CommonAppcompat.SupportFragmentManager.PopBackStackImmediate("SERMONVIEW", FragmentManager.PopBackStackInclusive);

                    // Each typed branch casts CommonAppcompat with "as", so it expects the host to
                    // be that activity. For "SERMON" this must be TotalSermonListActivity, or the
                    // call throws on null.
                    if (viewTYPE == "SERMON")
                    {
                        (CommonAppcompat as TotalSermonListActivity).actionbarSet();
                        (CommonAppcompat as TotalSermonListActivity).activityOnResume();

                        // Every fragment still held by the manager is resumed so the list
                        // underneath refreshes after the sermon view closes.
                        IList<Fragment> fragmentlist = (CommonAppcompat as TotalSermonListActivity).SupportFragmentManager.Fragments;
                        if (fragmentlist != null)
                            foreach (Fragment f in fragmentlist)
                            {
                                f.OnResume();
                            }
                    }
                    else if (viewTYPE == "MAIN")
                    {
                        Fragment seriesSermonFragment = CommonAppcompat.SupportFragmentManager.FindFragmentByTag("SERIESSERMONLIST");
                        if (seriesSermonFragment == null)  // 시리즈 fragment가 load되기 전에서는 메인 ActionBar를 설정 및 작업 약속
                        {
                            (CommonAppcompat as MainTitleActivity).actionbarSet();  // ActionBar Reset
                            (CommonAppcompat as MainTitleActivity).WebViewResume(); // btnBottomMenu 버튼 초기화
                        }                        
                    }
                    else if (viewTYPE == "SEARCH")
                    {
                        (CommonAppcompat as TotalSearchResultActivity).searchActivityOnResume();
                        (CommonAppcompat as TotalSearchResultActivity).actionBarSet();

                        IList<Fragment> fragmentlist = (CommonAppcompat as TotalSearchResultActivity).SupportFragmentManager.Fragments;
                        if (fragmentlist != null)
                            foreach (Fragment f in fragmentlist)
                            {
                                f.OnResume();
                            }
                    } else if (viewTYPE == "SBANNER")
                    {
                        (CommonAppcompat as MainTitleActivity).SeriesactionBarSet();   // ActionBar Reset
                        (CommonAppcompat as MainTitleActivity).WebViewResume(); // btnBottomMenu 버튼 초기화
                        // For "SBANNER" the series list is resumed only when it exists, after the
                        // main activity's series action bar is restored.
                        Fragment seriesSermonFragment = CommonAppcompat.SupportFragmentManager.FindFragmentByTag("SERIESSERMONLIST");
                        if (seriesSermonFragment != null)
                            seriesSermonFragment.OnResume();
                    } else if (viewTYPE == "BIBLEGUIDE")
                    {
                        // The cast and the call assume a fragment tagged "BIBLEGUIDE" is present;
                        // a missing one makes result_fragment null.
                        BaseFragment result_fragment = (BaseFragment) CommonAppcompat.SupportFragmentManager.FindFragmentByTag("BIBLEGUIDE");
                        result_fragment.ActionBarReSet();
                    } else if (viewTYPE == "TOTALSEARCH" || viewTYPE == "PILCHEONG")
                    {
                        BaseFragment result_fragment = (BaseFragment)CommonAppcompat.SupportFragmentManager.FindFragmentByTag("SERIESSERMONLIST");
                        result_fragment.ActionBarReSet();
                    }
                }
                else
                {
                    CommonAppcompat.SupportFragmentManager.PopBackStackImmediate("SERMONVIEW", FragmentManager.PopBackStackInclusive);

                    // The match is on the simple class name, so a subclass of
                    // TotalSermonListActivity falls through to the next test.
                    if (CommonAppcompat.GetType().Name == typeof(TotalSermonListActivity).Name)
                    {
                        (CommonAppcompat as TotalSermonListActivity).SeriesactionBarSet();   // ActionBar Reset
                        (CommonAppcompat as TotalSermonListActivity).activityOnResume();

                        Fragment seriesSermonFragment = CommonAppcompat.SupportFragmentManager.FindFragmentByTag("SERIESSERMONLIST");
                        if (seriesSermonFragment != null)
                            seriesSermonFragment.OnResume();
                    }
                    else if (CommonAppcompat.GetType().Name == typeof(TotalSearchResultActivity).Name)
                    {
                        (CommonAppcompat as TotalSearchResultActivity).searchActivityOnResume();
                        (CommonAppcompat as TotalSearchResultActivity).actionBarSet();

                        Fragment seriesSermonFragment = CommonAppcompat.SupportFragmentManager.FindFragmentByTag("SERIESSERMONLIST");
                        if (seriesSermonFragment != null)
                            seriesSermonFragment.OnResume();
                    } else if (CommonAppcompat.GetType().Name == "BibleGuideActivity" || CommonAppcompat.GetType().Name == "SermonPilcheongActivity")
                    {
                        BaseFragment result_fragment = (BaseFragment)CommonAppcompat.SupportFragmentManager.FindFragmentByTag("SERIESSERMONLIST");
                        result_fragment.ActionBarReSet();
                    }
                }
                
            };

            // Search opens TotalSermonSearchActivity with a fade and finishes the current
            // activity, which ends this fragment along with it.
            imgButton_search.Click += (q, w) =>
            {
                Intent toTotalSearch = new Intent(CommonAppcompat, typeof(TotalSermonSearchActivity));
                CommonAppcompat.StartActivity(toTotalSearch);
                CommonAppcompat.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                CommonAppcompat.Finish();
            };
        }

        /// <summary>
        /// 하단 메뉴바와 이벤트리스너를 설정
        /// </summary>
        public override void SetBottomMenuBar()
        {
            // All four buttons live in this fragment's own layout, so the lookups depend on
            // CommonView having been assigned.
            ImageButton home = CommonView.FindViewById<ImageButton>(Resource.Id.buttonBottomMenuHome);
            ImageButton before = CommonView.FindViewById<ImageButton>(Resource.Id.buttonBottomMenuBefore);
            ImageButton menu = CommonView.FindViewById<ImageButton>(Resource.Id.buttonBottomMenuMenu);
            ImageButton top = CommonView.FindViewById<ImageButton>(Resource.Id.buttonBottomMenuTop);

            // Home starts MainTitleActivity and finishes the current one, which drops the sermon
            // view without the back-stack handling.
            home.Click += (q, w) =>
            {
                Intent toMain = new Intent(CommonAppcompat, typeof(MainTitleActivity));
                CommonAppcompat.StartActivity(toMain);
                CommonAppcompat.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                CommonAppcompat.Finish();
            };

            // Pops "SERMONVIEW" before branching, unlike the action-bar back button, which pops
            // inside its branches.
            before.Click += (e, r) =>
            {
                // 뒤로가기 버튼 클릭 시 미디어 재생을 중지한다.
                CommonWebView.EvaluateJavascript("javascript:ClearMedia();", null);
                LayoutNavigation.BaseRemoveFragment(CommonAppcompat, this);
                CommonAppcompat.SupportFragmentManager.PopBackStackImmediate("SERMONVIEW", FragmentManager.PopBackStackInclusive);

                // Within these branches, "MAIN" always resets the main action bar without first
                // checking for a series list. For "SERIES", any host not named
                // TotalSearchResultActivity is treated as TotalSermonListActivity.
                if (viewTYPE != "SERIES")
                {
                    if (viewTYPE == "SERMON")
                    {
                        (CommonAppcompat as TotalSermonListActivity).actionbarSet();
                        (CommonAppcompat as TotalSermonListActivity).activityOnResume();

                        IList<Fragment> fragmentlist = (CommonAppcompat as TotalSermonListActivity).SupportFragmentManager.Fragments;
                        if (fragmentlist != null)
                            foreach (Fragment f in fragmentlist)
                            {
                                f.OnResume();
                            }
                    }
                    else if (viewTYPE == "MAIN")
                    {
                        (CommonAppcompat as MainTitleActivity).actionbarSet();  // ActionBar Reset
                        (CommonAppcompat as MainTitleActivity).WebViewResume(); // btnBottomMenu 버튼 초기화
                    }
                    else if (viewTYPE == "SEARCH")
                    {
                        (CommonAppcompat as TotalSearchResultActivity).searchActivityOnResume();
                        (CommonAppcompat as TotalSearchResultActivity).actionBarSet();

                        IList<Fragment> fragmentlist = (CommonAppcompat as TotalSearchResultActivity).SupportFragmentManager.Fragments;
                        if (fragmentlist != null)
                            foreach (Fragment f in fragmentlist)
                            {
                                f.OnResume();
                            }
                    }
                    else if (viewTYPE == "SBANNER")
                    {
                        (CommonAppcompat as MainTitleActivity).SeriesactionBarSet();   // ActionBar Reset
                        (CommonAppcompat as MainTitleActivity).WebViewResume(); // btnBottomMenu 버튼 초기화

                        Fragment seriesSermonFragment = CommonAppcompat.SupportFragmentManager.FindFragmentByTag("SERIESSERMONLIST");
                        if (seriesSermonFragment != null)
                            seriesSermonFragment.OnResume();
                    }
                    else if (viewTYPE == "BIBLEGUIDE")
                    {
                        BaseFragment result_fragment = (BaseFragment)CommonAppcompat.SupportFragmentManager.FindFragmentByTag("BIBLEGUIDE");
                        result_fragment.ActionBarReSet();
                    }
                    else if (viewTYPE == "TOTALSEARCH" || viewTYPE == "PILCHEONG")
                    {
                        BaseFragment result_fragment = (BaseFragment)CommonAppcompat.SupportFragmentManager.FindFragmentByTag("SERIESSERMONLIST");
                        result_fragment.ActionBarReSet();
                    }
                }
                else if (CommonAppcompat.GetType().Name == typeof(TotalSearchResultActivity).Name)
                {
                    (CommonAppcompat as TotalSearchResultActivity).searchActivityOnResume();
                    (CommonAppcompat as TotalSearchResultActivity).actionBarSet();

                    Fragment seriesSermonFragment = CommonAppcompat.SupportFragmentManager.FindFragmentByTag("SERIESSERMONLIST");
                    if (seriesSermonFragment != null)
                        seriesSermonFragment.OnResume();
                }
                else
                {
                    (CommonAppcompat as TotalSermonListActivity).SeriesactionBarSet();   // ActionBar Reset
                    (CommonAppcompat as TotalSermonListActivity).activityOnResume();

                    Fragment seriesSermonFragment = CommonAppcompat.SupportFragmentManager.FindFragmentByTag("SERIESSERMONLIST");
                    if (seriesSermonFragment != null)
                        seriesSermonFragment.OnResume();
                }
            };

            // Opens the menu only when no "MENUFRAG" fragment exists, so repeated taps do not
            // stack menus. An OpacityFragment is pushed first, then the MenuFragment.
            menu.Click += (a, s) =>
            {
                Activity.RunOnUiThread(delegate {
                    Fragment menuFragment = base.FragmentManager.FindFragmentByTag("MENUFRAG");

                    if (menuFragment == null)
                    {
                        LayoutNavigation.BaseFragmentMove<OpacityFragment>(CommonAppcompat, "OPACITY");
                        Bundle menu_obj = new Bundle();
                        
                        // Maps viewTYPE to the menu's PAGETYPE: "SEARCH" becomes "RESULT",
                        // "SERMON" and "SERIES" become "SERMON", and "MAIN" stays "MAIN". Any
                        // other type sends the bundle with no PAGETYPE.
                        if (viewTYPE == "SEARCH")
                            menu_obj.PutString("PAGETYPE", "RESULT");
                        else if (viewTYPE == "SERMON")
                            menu_obj.PutString("PAGETYPE", "SERMON");
                        else if (viewTYPE == "SERIES")
                            menu_obj.PutString("PAGETYPE", "SERMON");
                        else if (viewTYPE == "MAIN")
                            menu_obj.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<MenuFragment>(CommonAppcompat, menu_obj, "MENUFRAG");
                    }
                });
            };

            top.Click += (d, f) =>
            {
                // Animates the WebView's scrollY property from its current offset to 0 over 500
                // ms, rather than jumping straight to the top.
                ObjectAnimator anim = ObjectAnimator.OfInt(CommonWebView, "scrollY", CommonWebView.ScrollY, 0);
                anim.SetDuration(500);
                anim.Start();
            };
        }
    }

    /// <summary>
    /// WebView에서 수행할 작업에 대한 Class 정의
    /// </summary>
    public class SermonViewWebViewClient : WebViewClient
    {

        /// <summary>
        /// Fragment this client serves; the series-list branch removes it and pops its back-stack
        /// entry by its Id.
        /// </summary>
        private AndroidX.Fragment.App.Fragment fragment;
        /// <summary>
        /// Root view of the fragment layout, used to find the progress bar and the WebView when
        /// loading finishes.
        /// </summary>
        private View wView;
        private AndroidX.AppCompat.App.AppCompatActivity wActivity;
        private string wviewTYPE;
        /// <summary>
        /// Created lazily on the first "Start" command and released on completion, on error, on a
        /// new audio URL, on a media-javascript link, on the series-list link and on OnDestroy.
        /// </summary>
        private MediaPlayer mediaPlayer = null;
        /// <summary>
        /// URL of the audio most recently requested; it is compared with each new "Start" to decide
        /// whether the old player must be released.
        /// </summary>
        private string AudioUrl = String.Empty;
        /// <summary>
        /// Becomes true only in the Prepared handler; a resume calls Start only when it is set, so
        /// Start is never called on a player still preparing.
        /// </summary>
        private bool mediaPrepared = false;

        public SermonViewWebViewClient(AndroidX.Fragment.App.Fragment fragment, View view, AndroidX.AppCompat.App.AppCompatActivity activity, string ViewType)
        {
            this.fragment = fragment;
            wView = view;
            wActivity = activity;
            wviewTYPE = ViewType;
        }

        /// <summary>
        /// Swaps the progress bar for the WebView once the page has loaded; until then the progress
        /// bar stays shown.
        /// </summary>
        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);

            ProgressBar pb = wView.FindViewById<ProgressBar>(Resource.Id.sermonContentProgressBar);
            pb.Activated = false;
            pb.Clickable = false;
            pb.Visibility = ViewStates.Gone;

            WebView webView = this.wView.FindViewById<WebView>(Resource.Id.sermonContent);
            webView.Visibility = ViewStates.Visible;
        }

        [Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
        public override bool ShouldOverrideUrlLoading(WebView view, string urlEncode)
        {
            // The URL is percent-decoded first so the markers below, such as '^' separators, match
            // in their plain form.
            string url = HttpUtility.UrlDecode(urlEncode);

            // 자바스크립트 호출 대신에 url에 "mediajavascript" 값을 대신쓰는 이유는 자바스크립트 호출로 할 경우 리소스를 읽지 못하는 문제가 있어 대책으로 마련함
            if (url.Contains("mediajavascript:") == true)
            {
                // Any playing audio is released before the page script runs, so native audio and
                // page media do not play together.
                ReleaseMediaPlayer();
                // Replace changes every occurrence, so only the scheme word is expected to contain
                // "mediajavascript".
                view.EvaluateJavascript(url.Replace("mediajavascript", "javascript"), null);
                return true;
            }
            else if (url.Contains("SHARE^") == true)
            {
                // Sharing is posted to the UI thread and the URL is consumed, so the WebView does
                // not navigate to it.
                wActivity.RunOnUiThread(delegate
                {
                    Util.ShareLink(wActivity, url);
                });
                return true;
            }
            else if (url.Contains("/SermonList.aspx") == true) // 메인 웹 뷰에서의 시리즈를 클릭했을 경우의 이벤트 수행
            {
                // 액티비티에 보내는 작업도 있지만, 이벤트를 발생시키지 않는다.(웹 뷰로 읽어들이는거임)
                ReleaseMediaPlayer();
                // Closes the sermon view before showing the series list; control then falls
                // through to the final return true, so the WebView does not load this URL.
                LayoutNavigation.BaseRemoveFragment(wActivity, fragment); // serviewfragment를 죽인다.
                // 이전에 Fragment가 있다면 View를 종료한다(backstack에 add했음을 가정함)
                wActivity.SupportFragmentManager.PopBackStackImmediate(fragment.Id, FragmentManager.PopBackStackInclusive);
                // TYPE에 따라 어떠한 id를 가지는 fragment를 불러와야 하는지 여부 확인하기
                // 만약 불러오려는 fragment가 없다면, activity에서 처리
                // 즉, TYPE가 MAIN/SERMON/SEARCH/BIBLEGUIDE/PILCHEONG인 경우, fragment list를 불러온다.
                if (wviewTYPE == "MAIN" || wviewTYPE == "SERMON" || wviewTYPE == "SEARCH" || wviewTYPE == "BIBLEGUIDE" || wviewTYPE == "PILCHEONG")
                {
                    // If the series list is already loaded it only gets its action bar reset;
                    // otherwise it is opened with the same TYPE and the decoded URL as its Path.
                    BaseFragment seriesSermonFragment = (BaseFragment)wActivity.SupportFragmentManager.FindFragmentByTag("SERIESSERMONLIST");
                    if (seriesSermonFragment != null)  // 시리즈 fragment가 load되어 있는 조건
                        seriesSermonFragment.ActionBarReSet();
                    else // 시리즈 fragment가 Destroy되어 있는 상태에서는 아래 작업을 수행한다.
                    {
                        wActivity.RunOnUiThread(delegate
                        {
                            Bundle detail_obj = new Bundle();
                            detail_obj.PutString("TYPE", wviewTYPE);
                            detail_obj.PutString("Path", url);
                            LayoutNavigation.BaseFragmentMove<SeriesSermonListFragment>(wActivity, detail_obj, "SERIESSERMONLIST");
                        });
                    }                        
                }
                else
                {
                    // Types outside the list above are resolved by the host activity's simple
                    // class name; a host not named here gets no further handling.
                    string getClassTYPE = wActivity.GetType().Name;
                    // TYPE가 BANNER인 경우, activity에서 actionbar와 webview를 처리해주기로 약속함. webview가 잘 선언되어 있는 것을 기반으로 함.
                    if (getClassTYPE == "MainTitleActivity")
                    {
                        (wActivity as MainTitleActivity).SeriesactionBarSet();   // ActionBar Reset
                        (wActivity as MainTitleActivity).WebViewResume(); // btnBottomMenu 버튼 초기화
                    }
                    else if (getClassTYPE == "TotalSermonListActivity" || getClassTYPE == "TotalSearchResultActivity" || getClassTYPE == "BibleGuideActivity")
                    {
                        // The direct cast assumes that any fragment tagged "SERIESSERMONLIST" in
                        // these activities is a SeriesSermonListFragment.
                        SeriesSermonListFragment seriesSermonFragment = (SeriesSermonListFragment) wActivity.SupportFragmentManager.FindFragmentByTag("SERIESSERMONLIST");
                        if (seriesSermonFragment != null)
                        {
                            seriesSermonFragment.ActionBarReSet();
                            seriesSermonFragment.OnResume();
                        }
                    }
                }
            }
            else // 위 처리 아니면 이외 컨텐츠들 연결되도록
            {
                // 공유하기 URL 처리
                if (url.Contains("/share/facebook"))
                {
                    // Facebook, Twitter, Tumblr and mail links are passed to other apps through an
                    // ACTION_VIEW intent, and the WebView stays on the sermon page.
                    Android.Content.Intent intent = new Android.Content.Intent(Intent.ActionView);
                    intent.SetData(Android.Net.Uri.Parse(url));
                    wActivity.StartActivity(intent);
                }
                else if (url.Contains("/share/twitter"))
                {
                    Android.Content.Intent intent = new Android.Content.Intent(Intent.ActionView);
                    intent.SetData(Android.Net.Uri.Parse(url));
                    wActivity.StartActivity(intent);
                }
                else if (url.Contains("/share/tumblr"))
                {
                    Android.Content.Intent intent = new Android.Content.Intent(Intent.ActionView);
                    intent.SetData(Android.Net.Uri.Parse(url));
                    wActivity.StartActivity(intent);
                }
                else if (url.Contains("mailto:?subject="))
                {
                    Android.Content.Intent intent = new Android.Content.Intent(Intent.ActionView);
                    intent.SetData(Android.Net.Uri.Parse(url));
                    wActivity.StartActivity(intent);
                }
                else if (url.Contains("MediaPlayer"))
                {
                    // The URL is split on '^': part 1 is the command, part 2 the audio URL and
                    // part 3 a script to run afterwards. "Start" and "Pause" read index 3, so they
                    // need at least four parts.
                    string[] url_split = url.Split('^');

                    // An empty audio field keeps the previous AudioUrl, so a bare "Start" resumes
                    // the same audio; a different non-empty URL releases the old player first.
                    if (url_split[1] == "Start")
                    {
                        // 다른 오디오를 재생하면 이전 플레이어를 해제한다.
                        if (!String.IsNullOrEmpty(url_split[2]) && url_split[2] != AudioUrl)
                            ReleaseMediaPlayer();
                        if (!String.IsNullOrEmpty(url_split[2]))
                            AudioUrl = url_split[2];

                        // A new player is created when none exists. An existing prepared player is
                        // resumed, and one still preparing is left for its Prepared handler to
                        // start.
                        if (mediaPlayer == null)
                        {
                            mediaPlayer = new MediaPlayer();
                            mediaPrepared = false;
                            // 끝까지 재생하거나 오류가 나면 해제하여, 다시 재생할 때 새로 준비한다.
                            mediaPlayer.Completion += (sender, args) =>
                            {
                                // Releasing after completion means the next "Start" builds and
                                // prepares a new player from AudioUrl.
                                mediaPlayer.Stop();
                                ReleaseMediaPlayer();
                            };
                            mediaPlayer.Error += (sender, args) =>
                            {
                                ReleaseMediaPlayer();
                            };
                            // Playback begins here, only after asynchronous preparation finishes;
                            // the flag lets later "Start" commands resume directly.
                            mediaPlayer.Prepared += (sender, args) =>
                            {
                                mediaPrepared = true;
                                mediaPlayer.Start();
                            };
                            mediaPlayer.SetAudioStreamType(Stream.Music);
                            mediaPlayer.SetScreenOnWhilePlaying(true);
                            mediaPlayer.SetWakeMode(wActivity, WakeLockFlags.Partial);
                            mediaPlayer.SetDataSource(AudioUrl);

                            // 네트워크 버퍼링이 UI 스레드를 막지 않도록 비동기로 준비한다.
                            mediaPlayer.PrepareAsync();
                        }
                        else if (mediaPrepared)
                            mediaPlayer.Start();
                        // The page script is run after every "Start", even when playback is only
                        // waiting for preparation.
                        view.EvaluateJavascript(url_split[3], null);
                    }
                    else if (url_split[1] == "Pause")
                    {
                        // Pause acts only while audio is playing; the page script still runs
                        // either way. Commands other than "Start" and "Pause" do nothing and still
                        // consume the URL.
                        if (mediaPlayer != null && mediaPlayer.IsPlaying)
                            mediaPlayer.Pause();
                        view.EvaluateJavascript(url_split[3], null);
                    }

                }
                else // 그 밖의 링크는 웹 뷰가 그대로 연다.
                    return false;
            }

            // Every handled branch ends here and consumes the URL; only the last fallback returns
            // false, letting the WebView load the link itself.
            return true;
        }

        /// <summary>
        /// 오디오 플레이어를 멈추고 해제한다.
        /// </summary>
        public void ReleaseMediaPlayer()
        {
            // The field is passed by ref so the shared helper can replace the field itself and not
            // just a copy of it.
            Util.ReleaseMediaPlayer(ref mediaPlayer);
        }
    }

    /// <summary>
    /// 웹 뷰의 컨텍스트 구현(Covered from WebChromeClient abstract class)
    /// </summary>
    public class SermonViewWebChromeClient : WebChromeClient
    {
        /// <summary>
        /// Static and shared by every instance: the fullscreen container and the video view both
        /// fill their parent in both directions.
        /// </summary>
        private static FrameLayout.LayoutParams COVER_SCREEN_PARAMS = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        private View mCustomView;
        private WebChromeClient.ICustomViewCallback mCustomViewCallback;
        /// <summary>
        /// Set to Portrait every time a video opens, so hiding a video always returns the activity
        /// to portrait.
        /// </summary>
        private ScreenOrientation mOriginalOrientation;
        private FrameLayout mFullscreenContainer;
        private AndroidX.AppCompat.App.AppCompatActivity mActivity = null;
        private string ViewTYPE = string.Empty;

        /// <summary>
        /// viewType picks which activity class receives the fullscreen container and callback in
        /// OnShowCustomView.
        /// </summary>
        public SermonViewWebChromeClient(AndroidX.AppCompat.App.AppCompatActivity activity, string viewType)
        {
            this.mActivity = activity;
            ViewTYPE = viewType;
        }

        /// <summary>
        /// From Ice Cream Sandwich on, the video view is wrapped in a holder and added to the decor
        /// view. The activity goes fullscreen and landscape, and the container and callback are
        /// registered with the activity.
        /// </summary>
        public override void OnShowCustomView(View view, WebChromeClient.ICustomViewCallback callback)
        {

            if (Build.VERSION.SdkInt >= BuildVersionCodes.IceCreamSandwich)
            {
                // if a view already exists then immediately terminate the new one
                if (mCustomView != null)
                {
                    // A second request while one video is already fullscreen is hidden right away;
                    // the early return also skips the base call.
                    callback.OnCustomViewHidden();
                    return;
                }

                mOriginalOrientation = ScreenOrientation.Portrait;

                FrameLayout decor = (FrameLayout)mActivity.Window.DecorView;
                mFullscreenContainer = new SermonFullscreenHolder(mActivity.ApplicationContext);
                mFullscreenContainer.AddView(view, COVER_SCREEN_PARAMS);

                // "SEARCH" and "MAIN" hosts are cast to their own activity classes; every other
                // type is cast to BaseActivity.
                if (ViewTYPE == "SEARCH")
                    (mActivity as TotalSearchResultActivity).SetFullScreenContainer(mFullscreenContainer);
                else if (ViewTYPE == "MAIN")
                    (mActivity as MainTitleActivity).SetFullScreenContainer(mFullscreenContainer);
                else
                    (mActivity as BaseActivity).SetFullScreenContainer(mFullscreenContainer);

                // Adding the container to the decor view lays it over the whole window, including
                // the action bar.
                decor.AddView(mFullscreenContainer, COVER_SCREEN_PARAMS);

                mCustomView = view;
                setFullscreen(true);
                mCustomViewCallback = callback;

                if (ViewTYPE == "SEARCH")
                    (mActivity as TotalSearchResultActivity).SetCustomViewCallback(callback);
                else if (ViewTYPE == "MAIN")
                    (mActivity as MainTitleActivity).SetCustomViewCallback(callback);
                else
                    (mActivity as BaseActivity).SetCustomViewCallback(callback);

                // Orientation is forced only after the view and the callback are stored, so
                // OnHideCustomView can undo both.
                mActivity.RequestedOrientation = ScreenOrientation.Landscape;
            }
            
            // Runs for every version, after the custom handling when it applies.
            base.OnShowCustomView(view, callback);
        }

        /// <summary>
        /// Does nothing when no video is shown. Otherwise it leaves fullscreen, removes the
        /// container, clears the fields, notifies the callback and restores orientation.
        /// </summary>
        public override void OnHideCustomView()
        {
            if (mCustomView == null)
                return;

            // Called while mCustomView is still set, so setFullscreen can reset that view's system
            // UI visibility before the field is cleared.
            setFullscreen(false);
            FrameLayout decor = (FrameLayout)mActivity.Window.DecorView;
            decor.RemoveView(mFullscreenContainer);
            mFullscreenContainer = null;
            mCustomView = null;
            // Tells the WebView the custom view is gone; mCustomViewCallback was stored in
            // OnShowCustomView, which also set mCustomView, so it is present here.
            mCustomViewCallback.OnCustomViewHidden();
            mActivity.RequestedOrientation = mOriginalOrientation;
        }

        /// <summary>
        /// When enabled, the Fullscreen flag is added to the window. When disabled, that flag is
        /// cleared and a fixed set of layout flags is applied.
        /// </summary>
        private void setFullscreen(bool enabled)
        {
            Window win = mActivity.Window;
            WindowManagerLayoutParams winParams = win.Attributes;

            if (enabled)
            {
                // The flag is ORed into the current attributes, so other window flags stay as they
                // were.
                winParams.Flags |= WindowManagerFlags.Fullscreen;
                win.Attributes = winParams;
            }
            else
            {
                win.ClearFlags(WindowManagerFlags.Fullscreen);

                if (mCustomView != null)
                    mCustomView.SystemUiVisibility = StatusBarVisibility.Visible;

                // Flags is replaced, not ORed, so the attributes written back hold only these four
                // flags.
                winParams.Flags = WindowManagerFlags.LayoutInScreen | WindowManagerFlags.LayoutInsetDecor | WindowManagerFlags.SplitTouch | WindowManagerFlags.DrawsSystemBarBackgrounds;
                win.AddFlags(winParams.Flags);
                win.Attributes = winParams;

                // The status-bar colour call is made only on M and later.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                    win.SetStatusBarColor(Color.ParseColor("#BF3E42"));
            }
        }
    }

    /// <summary>
    /// Black container that holds fullscreen video above the activity's content.
    /// </summary>
    public class SermonFullscreenHolder : FrameLayout
    {
        public SermonFullscreenHolder(Android.Content.Context context) : base(context)
        {
            this.SetBackgroundColor(Color.Black);
        }

        // 이벤트가 전파되지 못하도록 자기가 소비
        public override bool OnTouchEvent(MotionEvent evt)
        {
            // Returning true consumes any touch that reaches the holder, so it does not reach the
            // content laid out behind the video.
            return true;
        }
    }
}
