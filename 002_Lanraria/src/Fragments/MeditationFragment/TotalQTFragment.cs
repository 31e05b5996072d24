/*
 * Shows one page of the QT tab as a web page. NewInstance stores a page position in the fragment
 * arguments, OnCreate reads it back, and OnCreateView turns it into a page address and loads that
 * address into a WebView set up for script and DOM storage. Two client classes attach to that
 * WebView: QTWebViewClient calls the hosting TotalQTActivity's progressOFF when a page finishes,
 * and QTWebChromeClient turns page script alerts into native dialogs. SetBottomMenuBar wires the
 * bottom bar buttons to the title screen, the menu fragments and a scroll-to-top animation. It
 * reads CommonView, so it has to run after OnCreateView assigns that field.
 */
using Android;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using System;
using System.Text;
using Lanraria.Activitys;
using Lanraria.CommonCodes;

/// <summary>
///  Description    : QT탭 > 전체 영상 화면 fragment
/// </summary>
namespace Lanraria.Fragments
{
    public class TotalQTFragment : BaseFragment
    {
        /// <summary>
        /// 보여지는 페이지 position
        /// </summary>
        private int position;

        /// <summary>
        /// The position travels in the Arguments bundle rather than a constructor, so the fragment
        /// manager keeps it when it recreates the fragment; OnCreate reads it back under the same
        /// "position" key.
        /// </summary>
        public static TotalQTFragment NewInstance(int position)
        {
            TotalQTFragment myFragment = new TotalQTFragment();

            Bundle args = new Bundle();
            args.PutInt("position", position);
            myFragment.Arguments = args;
            return myFragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Requires the fragment to have been built through NewInstance, since Arguments is the
            // only source of the position.
            position = Arguments.GetInt("position");
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            View mContent = inflater.Inflate(Resource.Layout.Fragment_TotalQT, container, false);
            // Kept in the base class so SetBottomMenuBar can look up the bottom bar buttons after
            // inflation.
            this.CommonView = mContent;
            mContent.Clickable = true;
            // The layout's own progress bar is hidden and made inert; loading progress is switched
            // off through the activity's progressOFF instead.
            ProgressBar progressBar = mContent.FindViewById<ProgressBar>(Resource.Id.pb_main);
            progressBar.Activated = false;
            progressBar.Clickable = false;
            progressBar.Visibility = ViewStates.Gone;
            var webView = mContent.FindViewById<WebView>(Resource.Id.webView);
            // Kept in the base class so the Top button handler can animate this view's scroll
            // position.
            CommonWebView = webView;
            webView.Visibility = ViewStates.Visible;
            webView.SetFitsSystemWindows(true);
            // Pages are fetched from the network instead of the HTTP cache each time the view
            // loads them.
            webView.Settings.CacheMode = CacheModes.NoCache;
            webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
            // KitKat (API 19) and later render the WebView on a hardware layer; older versions
            // fall back to software rendering.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                webView.SetLayerType(LayerType.Hardware, null);
            }
            else
            {
                webView.SetLayerType(LayerType.Software, null);
            }
            // Script must be on for page alerts to reach QTWebChromeClient.OnJsAlert.
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.JavaScriptCanOpenWindowsAutomatically = true;
            webView.Settings.SetSupportMultipleWindows(false);
            webView.Settings.UseWideViewPort = false;
            webView.Settings.LoadWithOverviewMode = true;
            webView.Settings.SetAppCacheEnabled(true);
            webView.Settings.DomStorageEnabled = true;
            webView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);
            // Both clients receive the hosting activity; the view client casts it to
            // TotalQTActivity, so this fragment only works inside that activity.
            webView.SetWebViewClient(new QTWebViewClient(CommonAppcompat));
            webView.SetWebChromeClient(new QTWebChromeClient(CommonAppcompat));
            // Positions 0, 1, 2, 4 and 5 load ToDayQT with Type 1, 2, 3, 5 and 6, while position 3
            // loads GraceMission instead; e.g. position 4 loads ToDayQT.aspx?Type=5. Any other
            // position loads nothing and leaves the WebView blank.
            switch (position)
            {
                case 0:
                    webView.LoadUrl($"{Resources.GetString(Resource.String.Domain)}/Meditation/ToDayQT.aspx?Type=1");
                    break;
                case 1:
                    webView.LoadUrl($"{Resources.GetString(Resource.String.Domain)}/Meditation/ToDayQT.aspx?Type=2");
                    break;
                case 2:
                    webView.LoadUrl($"{Resources.GetString(Resource.String.Domain)}/Meditation/ToDayQT.aspx?Type=3");
                    break;
                case 3:
                    webView.LoadUrl($"{Resources.GetString(Resource.String.Domain)}/Meditation/GraceMission.aspx");
                    break;
                case 4:
                    webView.LoadUrl($"{Resources.GetString(Resource.String.Domain)}/Meditation/ToDayQT.aspx?Type=5");
                    break;
                case 5:
                    webView.LoadUrl($"{Resources.GetString(Resource.String.Domain)}/Meditation/ToDayQT.aspx?Type=6");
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
        /// 하단 메뉴바의 이미지 버튼 셋팅
        /// </summary>
        public override void SetBottomMenuBar()
        {
            // Each call adds one more handler to each of the four buttons, so this runs once per
            // inflated view.
            ImageButton btn_logo = CommonView.FindViewById<ImageButton>(Resource.Id.imgBtn_logo);
            ImageButton btn_logo2 = CommonView.FindViewById<ImageButton>(Resource.Id.imgBtn_logo2);
            ImageButton btn_menu = CommonView.FindViewById<ImageButton>(Resource.Id.imgBtn_menu);
            ImageButton btn_top = CommonView.FindViewById<ImageButton>(Resource.Id.imgBtn_top);
            //Logo 클릭
            btn_logo.Click += (send, eve) =>
            {
                // Opens MainTitleActivity with a fade-out transition and finishes the current
                // activity, so back does not return here; the second logo button repeats this.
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
                    // The tag lookup stops a second menu from being stacked when the button is
                    // pressed while MENUFRAG is already present.
                    var fragment = CommonAppcompat.SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                    if (fragment == null)
                    {
                        // OpacityFragment is moved in first, then MenuFragment with PAGETYPE set
                        // to QT.
                        CommonCodes.LayoutNavigation.BaseFragmentMove<OpacityFragment>(CommonAppcompat, "OPACITY");
                        Bundle bundle = new Bundle();
                        bundle.PutString("PAGETYPE", "QT");
                        CommonCodes.LayoutNavigation.BaseFragmentMove<MenuFragment>(CommonAppcompat, bundle, "MENUFRAG");
                    }
                });
            };
            //Top 버튼 클릭
            btn_top.Click += (send, eve) =>
            {
                // Animates the WebView's scrollY property from its current value to 0 over 500 ms;
                // e.g. a page scrolled to 1200 px returns to the top in half a second.
                var objectAni = ObjectAnimator.OfInt(CommonWebView, "scrollY", CommonWebView.ScrollY, 0);
                objectAni.SetDuration(500);
                objectAni.Start();
            };
        }
    }

    /// <summary>
    /// qt 전체보기 webview 로딩 완료 시 progress를 끄기 위한 클래스
    /// </summary>
    public class QTWebViewClient : WebViewClient
    {
        /// <summary>
        /// Hosting activity, used only for the cast in OnPageFinished.
        /// </summary>
        private AndroidX.AppCompat.App.AppCompatActivity wActivity = null;

        public QTWebViewClient(AppCompatActivity activity)
        {
            this.wActivity = activity;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            // The base call runs first; the cast that follows throws if the hosting activity is
            // not a TotalQTActivity.
            base.OnPageFinished(view, url);
            ((TotalQTActivity)wActivity).progressOFF();
        }
    }

    /// <summary>
    /// qt webview의 alert가 무시되서 불러지지 않는 현상 해결하기 위한 webchromeClient로 web의 jsAlert가 작동할 수 있게 개선하기 위한 클래스
    /// </summary>
    public class QTWebChromeClient : WebChromeClient
    {
        private AndroidX.AppCompat.App.AppCompatActivity mActivity = null;

        public QTWebChromeClient(AppCompatActivity activity)
        {
            this.mActivity = activity;
        }

        /// <summary>
        /// Returning true tells WebView the alert is handled here. The page script stays paused
        /// until result.Confirm runs from the single OK button, and because the dialog cannot be
        /// cancelled, that button is the only way to close it.
        /// </summary>
        public override bool OnJsAlert(WebView view, string url, string message, JsResult result)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(mActivity);
            AlertDialog alert = builder.Create();
            alert.SetTitle("경고");
            alert.SetIcon(Android.Resource.Drawable.IcDialogAlert);
            alert.SetMessage(message);
            alert.SetCancelable(false);
            alert.SetButton((int)DialogButtonType.Positive, "확인",
                (sender, ev) =>
                {
                    result.Confirm();
                });
            alert.Show();
            return true;
        }
    }
}
