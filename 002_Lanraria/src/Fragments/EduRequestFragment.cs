/*
 * Hosts the education request or cancel page in a WebView and adds home, back, menu and
 * scroll-to-top buttons from its layout. Two arguments drive it: the integer "Idx", sent as the
 * page's idx query value, and the string "T", which selects the request page and title for
 * "request" and the cancel page and title for anything else. Page events go to EduRequestClient,
 * which can also close this fragment. Both back buttons here remove this fragment, clear the back
 * stack and let EduRequestActivity reset its action bar, so the host must be that activity type.
 */
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using System;
using System.Web;
using Lanraria.Activitys;
using static Android.Animation.ValueAnimator;
using static Lanraria.CommonCodes.Util;

namespace Lanraria.Fragments
{
    public class EduRequestFragment : CommonCodes.BaseFragment
    {
        int idx;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base result is discarded; this method returns its own inflated layout.
            base.OnCreateView(inflater, container, savedInstanceState);

            /**
            * GUI
            **/
            Android.Views.View view = inflater.Inflate(Resource.Layout.layout_bible, container, false);
            view.SetBackgroundColor(Color.White);
            view.Clickable = true;

            //뷰 프로그레스
            ProgressBar wProgressBar = view.FindViewById<ProgressBar>(Resource.Id.wProgress);
            // Starts active and not clickable; EduRequestClient.OnPageFinished reverses both and
            // hides the bar.
            wProgressBar.Activated = true;
            wProgressBar.Clickable = false;

            WebView webView = view.FindViewById<WebView>(Resource.Id.webView);
            CommonWebView = webView;
            webView.SetFitsSystemWindows(true);
            webView.Settings.JavaScriptEnabled = true;  //자바스크립트 사용 함.
            webView.Settings.CacheMode = CacheModes.NoCache; //네트웍 캐쉬모드
            webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);

            // Hardware layers from KitKat upward, software rendering on older releases.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
                webView.SetLayerType(LayerType.Hardware, null);
            else
                webView.SetLayerType(LayerType.Software, null);

            // Chrome events go to a custom client that gets this fragment and the host activity.
            webView.SetWebChromeClient(new EduRequestWebChromeClient(this, CommonAppcompat));

            webView.Settings.LightTouchEnabled = true; //화면에 반응하도록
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

            ImageButton mainClick = view.FindViewById<ImageButton>(Resource.Id.main_home_btn);
            ImageButton webViewPrevClick = view.FindViewById<ImageButton>(Resource.Id.webview_prev_btn);
            ImageButton menuBtn = view.FindViewById<ImageButton>(Resource.Id.menu);
            ImageButton topBtn = view.FindViewById<ImageButton>(Resource.Id.top_btn);

            // Home launches the main title activity and finishes the current one.
            mainClick.Click += delegate
            {
                Intent intent = new Intent(CommonAppcompat, typeof(Lanraria.Activitys.MainTitleActivity));
                CommonAppcompat.StartActivity(intent);
                CommonAppcompat.OverridePendingTransition(Resource.Animation.pull_in_right, Resource.Animation.push_left_out);
                CommonAppcompat.Finish();
            };

            // The in-page back button removes this fragment with a slide-right animation, then
            // pops every back stack entry and lets the host rebuild its action bar.
            webViewPrevClick.Click += delegate
            {
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                ft.SetCustomAnimations(Resource.Animation.pull_in_left, Resource.Animation.push_right_out);
                ft.Remove(this);
                ft.Commit();
                CommonAppcompat.SupportFragmentManager.PopBackStackImmediate(null, FragmentManager.PopBackStackInclusive);
                (CommonAppcompat as EduRequestActivity).actionbarSet();
            };

            menuBtn.Click += delegate
            {
                Activity.RunOnUiThread(() =>
                {
                    // The menu opens only if no fragment tagged "MENUFRAG" exists, so repeated
                    // taps do not stack menus; an "OPACITY" overlay is pushed first, then the menu
                    // with PAGETYPE "NEWS".
                    Fragment fragment = FragmentManager.FindFragmentByTag("MENUFRAG");
                    if (fragment == null)
                    {
                        CommonCodes.LayoutNavigation.BaseFragmentMove<OpacityFragment>(CommonAppcompat, "OPACITY");

                        Bundle bundle = new Bundle();
                        bundle.PutString("PAGETYPE", "NEWS");

                        CommonCodes.LayoutNavigation.BaseFragmentMove<MenuFragment>(CommonAppcompat, bundle, "MENUFRAG");
                    }
                });
            };

            topBtn.Click += delegate
            {
                // Animates the WebView's scrollY from its current offset to 0; from offset 1200
                // this is a 500 ms glide back to the top.
                ObjectAnimator anim = ObjectAnimator.OfInt(webView, "scrollY", webView.ScrollY, 0);
                anim.SetDuration(500);
                anim.Start();
            };

            // Arguments must be non-null; a missing "Idx" gives 0.
            Bundle item = Arguments;
            idx = item.GetInt("Idx");

            // Only an exact "request" selects the request page, and a missing "T" returns null and
            // falls to the cancel page; for Idx 7 the request path becomes
            // /Office/EducationRequest.aspx?idx=7.
            if (item.GetString("T") == "request")
                webView.LoadUrl(string.Format(Resources.GetString(Resource.String.MOBILE_COUNTRY) + "/Office/EducationRequest.aspx?idx={0}", this.idx));
            else
                webView.LoadUrl(string.Format(Resources.GetString(Resource.String.MOBILE_COUNTRY) + "/Office/EducationCancel.aspx?idx={0}", this.idx));

            // The client receives the root view so its OnPageFinished can hide this layout's
            // progress bar.
            webView.SetWebViewClient(new EduRequestClient(this, view, CommonAppcompat));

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

            Bundle item = Arguments;
            // The title follows the same "T" test as the page choice, so they always agree.
            if (item.GetString("T") == "request")
                titleBar.Text = "교육신청";
            else
                titleBar.Text = "교육신청 취소";

            // Same unwinding as the in-page back button, but through LayoutNavigation and without
            // the custom animation.
            prev_btn.Click += delegate
            {
                Lanraria.CommonCodes.LayoutNavigation.BaseRemoveFragment(CommonAppcompat, this);
                CommonAppcompat.SupportFragmentManager.PopBackStackImmediate(null, FragmentManager.PopBackStackInclusive);
                (CommonAppcompat as EduRequestActivity).actionbarSet();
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
    }
}
