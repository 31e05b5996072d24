/*
 * Shows the server's infant baptism application form in a WebView inside a fragment, and turns the
 * form's JavaScript alerts into native dialogs. OnCreateView inflates the shared web layout,
 * configures the WebView, attaches the two nested clients and loads the form page under the
 * domain_url resource. The WebViewClient blocks navigation away from the form and hides the
 * progress bar when loading ends. The home button and the success alert both remove this fragment
 * and refresh the fragment tagged BAPTISMINDEX, which must already be registered with the
 * activity's fragment manager.
 */
using System;
using System.Web;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.OS;
using Lanraria.Activitys;
using Lanraria.CommonCodes;
using static AndroidX.Fragment.App.FragmentManager;
using AndroidX.Fragment.App;
using Android.Content;

namespace Lanraria.Fragments
{
    public class ApplyInfantBaptismFragment : BaseFragment
    {
        /// <summary>
        /// The base call is the only step here; the view and WebView are built in OnCreateView.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The inherited CommonView and CommonWebView receive the root and the WebView so that
            // base class members can use them; the fragment manager attaches the root, hence
            // attachToRoot false.
            CommonView = inflater.Inflate(Resource.Layout.Commons_WebView, container, false);
            View view = CommonView;
            // A clickable white background keeps touches from falling through to views under this
            // fragment.
            view.SetBackgroundColor(Android.Graphics.Color.White);
            view.Clickable = true;
            // The bar starts active and not clickable; OnPageFinished clears both and sets it to
            // Gone once the page has loaded.
            ProgressBar progressBar = view.FindViewById<ProgressBar>(Resource.Id.myProgressBar);
            progressBar.Activated = true;
            progressBar.Clickable = false;
            WebView mainWebView = view.FindViewById<WebView>(Resource.Id.myWebView);
            CommonWebView = mainWebView;
            mainWebView.SetFitsSystemWindows(true);
            // The form sends its outcome through alert(), so JavaScript has to stay on for
            // ApplyInfantBaptismWebChromeClient to see it.
            mainWebView.Settings.JavaScriptEnabled = true;
            // With NoCache, each visit loads the form from the network instead of a stored copy.
            mainWebView.Settings.CacheMode = CacheModes.NoCache;
            mainWebView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
            //높은 버전에서는 Hardware, 낮은 버전에서는 Software.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                mainWebView.SetLayerType(LayerType.Hardware, null);
            }
            else
            {
                mainWebView.SetLayerType(LayerType.Software, null);
            }
            mainWebView.Settings.LightTouchEnabled = true;
            mainWebView.Settings.SetPluginState(WebSettings.PluginState.OnDemand);
            mainWebView.Settings.SetSupportMultipleWindows(false);
            mainWebView.Settings.UseWideViewPort = false;
            mainWebView.Settings.LoadWithOverviewMode = true;
            mainWebView.Settings.SetAppCacheEnabled(true);
            mainWebView.Settings.DomStorageEnabled = true;       //꼭주어야한다
            mainWebView.Settings.AllowContentAccess = true;
            mainWebView.Settings.AllowFileAccess = true;         //볼 수 있는 것
            // File URLs get no cross-file or cross-origin access, while AllowFileAccess above
            // still allows file content to be shown.
            mainWebView.Settings.AllowFileAccessFromFileURLs = false;
            mainWebView.Settings.AllowUniversalAccessFromFileURLs = false;
            mainWebView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);
            // The clients are given this fragment and the host activity so they can later remove
            // the fragment and find the index fragment.
            mainWebView.SetWebViewClient(new ApplyInfantBaptismWebViewClient(this, view, CommonAppcompat));

            mainWebView.SetWebChromeClient(new ApplyInfantBaptismWebChromeClient(this, CommonAppcompat));
            // The URL is built by appending the form path directly to the domain_url resource, so
            // that resource must have no trailing slash.
            mainWebView.LoadUrl(Resources.GetString(Resource.String.domain_url) + "/Office/ApplyInfantBaptism.aspx");

            SetBottomMenuBar();

            return view;
        }

        // 상단 액션바 구성 함수
        public override void SetActionBar()
        {
            // The title bar layout is set as the action bar's custom view, which is why its
            // buttons and title are found through the activity.
            CommonAppcompat.SupportActionBar.SetDisplayShowCustomEnabled(true);
            CommonAppcompat.SupportActionBar.SetCustomView(Resource.Layout.Commons_TitleBar);
            CommonAppcompat.SupportActionBar.Elevation = 0; //액션바 그림자 없애기

            ImageButton IconHome = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.titlebar_right_home);
            ImageButton IconSearch = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.titlebar_right_search);
            TextView titleName = CommonAppcompat.FindViewById<TextView>(Resource.Id.titlebar_title_name);
            titleName.Text = "유아세례 신청";
            // Home removes this fragment, pops the back stack through the entry named
            // APPLYINFANTBAPTISM, and then reapplies and resumes the index fragment.
            IconHome.Click += (q, w) =>
            {
                LayoutNavigation.BaseRemoveFragment(CommonAppcompat, this);
                CommonAppcompat.SupportFragmentManager.PopBackStackImmediate("APPLYINFANTBAPTISM", PopBackStackInclusive);
                // The cast result is used unchecked, so a fragment tagged BAPTISMINDEX must be
                // present or this handler throws.
                BaseFragment baptismIndexFragment = (BaseFragment)CommonAppcompat.SupportFragmentManager.FindFragmentByTag("BAPTISMINDEX");
                baptismIndexFragment.ActionBarReSet();
                baptismIndexFragment.OnResume();
            };
            // After starting the search activity with a slide-in animation, the host activity is
            // finished, so back from search skips this screen.
            IconSearch.Click += (e, r) =>
            {
                Intent intent = new Intent(CommonAppcompat, typeof(TotalSermonSearchActivity));
                CommonAppcompat.StartActivity(intent);
                CommonAppcompat.OverridePendingTransition(Resource.Drawable.anim_slide_in_left, Resource.Drawable.anim_slide_out_left);
                CommonAppcompat.Finish();
            };
        }

        //WebViewClient 사용자정의 클래스
        public class ApplyInfantBaptismWebViewClient : WebViewClient
        {
            /// <summary>
            /// Only fragmentView is read later, to find the progress bar inside this fragment's own
            /// layout.
            /// </summary>
            AndroidX.Fragment.App.Fragment fragment;
            AndroidX.AppCompat.App.AppCompatActivity appCompatActivity;
            View fragmentView;
            public ApplyInfantBaptismWebViewClient(AndroidX.Fragment.App.Fragment fragment, View view, AndroidX.AppCompat.App.AppCompatActivity appCompatActivity) : base()
            {
                this.fragment = fragment;
                this.appCompatActivity = appCompatActivity;
                fragmentView = view;
            }

            /// <summary>
            /// Always returning true cancels every navigation the page tries, so the form remains
            /// loaded; the decoded URL is computed but not used.
            /// </summary>
            [System.Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
            public override bool ShouldOverrideUrlLoading(WebView view, string urlEncode)
            {
                string urlDecode = HttpUtility.UrlDecode(urlEncode);
                return true;
            }

            /// <summary>
            /// After each load the progress bar becomes Gone, freeing its layout space, and the
            /// WebView is shown.
            /// </summary>
            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);
                ProgressBar progressBar = fragmentView.FindViewById<ProgressBar>(Resource.Id.myProgressBar);
                progressBar.Activated = false;
                progressBar.Clickable = true;
                progressBar.Visibility = ViewStates.Gone;
                view.Visibility = ViewStates.Visible;
            }
        }

        // WebchromeClient 사용자정의 클래스
        public class ApplyInfantBaptismWebChromeClient : WebChromeClient
        {
            /// <summary>
            /// The fragment and activity are held for the success dialog, which removes this
            /// fragment via the activity's fragment manager.
            /// </summary>
            AndroidX.Fragment.App.Fragment fragment = null;
            AndroidX.AppCompat.App.AppCompatActivity appCompat = null;
            public ApplyInfantBaptismWebChromeClient(AndroidX.Fragment.App.Fragment fragment, AndroidX.AppCompat.App.AppCompatActivity appCompatActivity) : base()
            {
                this.fragment = fragment;
                appCompat = appCompatActivity;
            }

            private static readonly FrameLayout.LayoutParams COVER_SCREEN_PARAMS = new
             FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            /// <summary>
            /// The app draws its own dialog and returns true; the page's script waits until
            /// result.Confirm is called, and because neither dialog can be cancelled, pressing OK
            /// is the only way to release it.
            /// </summary>
            public override bool OnJsAlert(WebView view, string url, string message, JsResult result)
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(appCompat);
                AlertDialog dialog = builder.Create();

                // Any alert whose text contains the completion phrase counts as success; all other
                // text is shown as a warning.
                if (message.Contains("신청 되었습니다."))
                {
                    dialog.SetTitle("완료");
                    dialog.SetIcon(Android.Resource.Drawable.IcDialogInfo);
                    dialog.SetMessage(message);
                    dialog.SetCancelable(false);
                    dialog.SetButton("확인", (sender, ev) =>
                    {
                        // Confirming first lets the page script finish before the fragment and its
                        // WebView are removed.
                        result.Confirm();
                        LayoutNavigation.BaseRemoveFragment(appCompat, fragment);
                        // The index fragment is looked up by tag, and its action bar is reapplied
                        // and OnResume is called directly, as in the home button handler.
                        BaseFragment baptismIndexFragment = (BaseFragment)appCompat.SupportFragmentManager.FindFragmentByTag("BAPTISMINDEX");
                        baptismIndexFragment.ActionBarReSet();
                        baptismIndexFragment.OnResume();
                    });
                }
                else
                {
                    // A warning only confirms the alert, so the user stays on the form.
                    dialog.SetTitle("경고");
                    dialog.SetIcon(Android.Resource.Drawable.IcDialogAlert);
                    dialog.SetMessage(message);
                    dialog.SetCancelable(false);
                    dialog.SetButton("확인", (sender, ev) =>
                    {
                        result.Confirm();
                    });
                }
                dialog.Show();
                return true;
            }
        }
    }
}
