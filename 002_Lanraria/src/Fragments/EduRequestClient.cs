/*
 * WebView client for the education request and cancel pages: it ends the loading state when a page
 * finishes and reacts to two caret markers in tapped links. "^CANCEL" closes the hosting fragment
 * and has the EduRequestActivity restore its action bar. "^KAKAOPLUS" opens a channel in an
 * external app when that app's package is installed, and the channel's web page otherwise. All
 * other links are swallowed.
 */
using Android.Content;
using Android.Net;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using System.Web;
using Lanraria.Activitys;
using Lanraria.CommonCodes;

namespace Lanraria.Fragments
{
    public class EduRequestClient : Android.Webkit.WebViewClient
    {
        /// <summary>
        /// The fragment's root view, searched for the progress bar after each load.
        /// </summary>
        View wView;
        Fragment fragment = null;
        AppCompatActivity appCompat = null;

        public EduRequestClient(Fragment fragment, View view, AppCompatActivity appCompatActivity)
        {
            wView = view;
            this.fragment = fragment;
            this.appCompat = appCompatActivity;
        }


        public override void OnPageFinished(Android.Webkit.WebView view, string url)
        {
            base.OnPageFinished(view, url);

            // Reverses the active, unclickable state the fragment gave the bar, then hides it and
            // shows the WebView.
            Android.Widget.ProgressBar wProgressBar = wView.FindViewById<Android.Widget.ProgressBar>(Resource.Id.wProgress);
            wProgressBar.Activated = false;
            wProgressBar.Clickable = true;
            wProgressBar.Visibility = ViewStates.Gone;
            view.Visibility = ViewStates.Visible;
        }

        #pragma warning disable CS0672
        [System.Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
        #pragma warning restore CS0672
        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string urlEncode)
        {
            // Decoding first lets an encoded caret match the ^ markers.
            string url = HttpUtility.UrlDecode(urlEncode);

            if (url.Contains("^CANCEL"))
            {
                // Cancel removes the fragment and clears the whole back stack, then needs the host
                // to be an EduRequestActivity; with any other host the cast gives null and
                // actionbarSet throws.
                LayoutNavigation.BaseRemoveFragment(appCompat, fragment);
                appCompat.SupportFragmentManager.PopBackStackImmediate(null, FragmentManager.PopBackStackInclusive);
                (appCompat as EduRequestActivity).actionbarSet();
            }
            else if (url.Contains("^KAKAOPLUS"))
            {
               // Util.getPackageList's result is used as the check for whether the named package
               // is installed.
               bool checkKakaoApp = Util.getPackageList(appCompat, "com.kakao.talk");

                if (checkKakaoApp)
                {
                    Intent appLinkIntent = new Intent(Intent.ActionView);
                    string appLinkAction = "kakaoplus://plusfriend/home/@lanraria";
                    appLinkIntent.SetData(Uri.Parse(appLinkAction));
                    appCompat.StartActivity(appLinkIntent);
                    appCompat.OverridePendingTransition(Resource.Animation.pull_in_right, Resource.Animation.push_left_out);
                }
                else
                {
                    // Without the app, the web page is opened with a generic view intent, posted
                    // to the UI thread.
                    appCompat.RunOnUiThread(() =>
                    {
                        Intent appLinkIntent = new Intent(Intent.ActionView, Uri.Parse("http://plus.kakao.com/home/@lanraria"));
                        appCompat.StartActivity(appLinkIntent);
                        appCompat.OverridePendingTransition(Resource.Animation.pull_in_right, Resource.Animation.push_left_out);
                    });
                }
            }

            // Every URL is consumed, so the WebView never navigates away on its own.
            return true;
        }
    }
}
