/*
 * Intercepts every navigation in the intro WebView and turns matching URLs into native actions:
 * dialer, store or app intents, map routes, fragment moves, script calls, mail composition and
 * external browser links. Two checks look at the raw URL first; the rest look at the URL-decoded
 * text, in a fixed order where the first matching marker wins. Marker URLs carry their arguments
 * between '^' separators, which are split and read by position. OnPageFinished then hides the
 * activity's progress bar and reveals the WebView, and both methods look these views up in the
 * activity passed to the constructor.
 */
using System;
using System.Web;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using Lanraria.CommonCodes;
using Lanraria.Fragments;
using Uri = Android.Net.Uri;

namespace Lanraria.Activitys
{
    public class IntroWebViewClient : WebViewClient
    {
        /// <summary>
        /// Used to start intents, move fragments and find views, so it must be the activity whose
        /// layout holds the progress bar and CommonWebView.
        /// </summary>
        AppCompatActivity wActivity;

        public IntroWebViewClient(AppCompatActivity activity)
        {
            wActivity = activity;
        }

        /// <summary>
        /// Every path ends by returning true, so the WebView never loads a navigated URL itself:
        /// each one is either handled here or dropped.
        /// </summary>
        [Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
        public override bool ShouldOverrideUrlLoading(WebView view, string urlEncode)
        {
            bool result;

            NetworkInfo info = Util.GetConnectionStatus(wActivity);
            bool isOnLine = info != null && info.IsConnected;

            // Checked on the raw, still-encoded string, before any decoding, and opens the dialer
            // with the number filled in rather than placing the call.
            if (urlEncode.StartsWith("tel:"))
            {
                Intent intent = new Intent(Intent.ActionDial, Uri.Parse(urlEncode));
                wActivity.StartActivity(intent);
                result = true;
                return result;
            }
            else if (urlEncode.StartsWith("intent:kakaolink://send?"))
            {
                // Whether the given package is installed decides between opening the link in that
                // app and sending the user to its store page.
                bool result_kakao = Util.getPackageList(wActivity, "com.kakao.talk");
                if (result_kakao)
                {
                    try
                    {
                        Intent intent = new Intent(Intent.ActionView);
                        // Every "intent:" and "end;" piece is removed from the URL before it is
                        // handed to the app as a plain view link.
                        intent.SetData(Uri.Parse(urlEncode.Replace("intent:", "").Replace("end;", "")));
                        wActivity.StartActivity(intent);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        // A failed launch only shows a toast, and true is still returned so the
                        // WebView does not try the URL itself.
                        string ss = ex.Message;
                        Toast.MakeText(wActivity, "오류가 발생하였습니다.", ToastLength.Long).Show();
                        result = true;
                    }
                    return result;
                }
                else
                {
                    // This branch does not return, so after the store page opens the decoded URL
                    // still runs through the checks below.
                    Intent intent = new Intent(Intent.ActionView, Uri.Parse("market://details?id=com.kakao.talk"));
                    wActivity.StartActivity(intent);
                }
            }

            // Decoding turns %xx escapes and '+' into their characters, and every check below
            // reads only this decoded text.
            string url = HttpUtility.UrlDecode(urlEncode);
            // Order matters: a URL containing both markers takes the first branch that matches, so
            // "Map^" wins over "^Mac" and the share paths.
            if (url.Contains("Map^"))
            {
                string[] splitUrl = url.Split('^');
                // The segment after the first '^' must be a number within Int16 range, or Convert
                // throws; for example "x^Map^3" fails, while "Map^3" gives code 3.
                int mMapCode = Convert.ToInt16(splitUrl[1]);
                bool result_map = Util.getPackageList(wActivity, "net.daum.android.map");
                string mMapUrl = string.Empty;
                string mMapUrl2 = string.Empty;
                // Codes 1 to 11 each select a pair: an app-scheme route used when the map app is
                // installed, and a web link used otherwise.
                switch (mMapCode)
                {
                    case 1:
                        mMapUrl = "daummaps://route?sp=37.475072, 126.981473&ep=37.393013, 126.973143&by=PUBLICTRANSIT";
                        mMapUrl2 = "http://dmaps.kr/36wr8";
                        break;
                    case 2:
                        mMapUrl = "daummaps://route?sp=37.515597, 127.019411&ep=37.393013, 126.973143&by=PUBLICTRANSIT";
                        mMapUrl2 = "http://dmaps.kr/36wrw";
                        break;
                    case 3:
                        mMapUrl = "daummaps://route?sp=37.564311, 126.977250&ep=37.393013, 126.973143&by=PUBLICTRANSIT";
                        mMapUrl2 = "http://dmaps.kr/36wsi";
                        break;
                    case 4:
                        mMapUrl = "daummaps://route?sp=37.505741, 127.004300&ep=37.393013, 126.973143&by=PUBLICTRANSIT";
                        mMapUrl2 = "http://dmaps.kr/36wt2";
                        break;
                    case 5:
                        mMapUrl = "daummaps://route?sp=37.396737, 126.919573&ep=37.393013, 126.973143&by=PUBLICTRANSIT";
                        mMapUrl2 = "http://dmaps.kr/36wu4";
                        break;
                    case 6:
                        mMapUrl = "daummaps://route?sp=37.357946, 126.937139&ep=37.393013, 126.973143&by=PUBLICTRANSIT";
                        mMapUrl2 = "http://dmaps.kr/36wv6";
                        break;
                    case 7:
                        mMapUrl = "daummaps://route?sp=37.412094, 127.162585&ep=37.393013, 126.973143&by=PUBLICTRANSIT";
                        mMapUrl2 = "http://dmaps.kr/36wwh";
                        break;
                    case 8:
                        mMapUrl = "daummaps://route?sp=37.339983, 127.109439&ep=37.393013, 126.973143&by=PUBLICTRANSIT";
                        mMapUrl2 = "http://dmaps.kr/36wx7";
                        break;
                    case 9:
                        mMapUrl = "daummaps://route?sp=37.484846, 126.901894&ep=37.393013, 126.973143&by=PUBLICTRANSIT";
                        mMapUrl2 = "http://dmaps.kr/36wxv";
                        break;
                    case 10:
                        mMapUrl = "daummaps://route?sp=37.267075, 127.001476&ep=37.393013, 126.973143&by=PUBLICTRANSIT";
                        mMapUrl2 = "http://dmaps.kr/36wyg";
                        break;
                    case 11:
                        mMapUrl = "daummaps://route?sp=37.321864, 126.830883&ep=37.393013, 126.973143&by=PUBLICTRANSIT";
                        mMapUrl2 = "http://dmaps.kr/36xza";
                        break;
                }
                if (result_map)
                {
                    Intent intent = new Intent(Intent.ActionView);
                    intent.SetData(Uri.Parse(mMapUrl));
                    wActivity.StartActivity(intent);
                    result = true;
                }
                else
                {
                    Intent intent = new Intent(Intent.ActionView, Uri.Parse(mMapUrl2));
                    wActivity.StartActivity(intent);
                    result = true;
                }
            }
            else if (url.Contains("^Mac"))
            {
                // For example "p^3^15^12Mac" gives Month "3", Day "15" and Num "12", with "Mac"
                // removed from the last segment.
                string[] splitUrl = url.Split('^');
                Bundle b = new Bundle();
                b.PutString("Month", splitUrl[1]);
                b.PutString("Day", splitUrl[2]);
                b.PutString("Num", splitUrl[3].Replace("Mac", ""));
                b.PutString("TYPE", "INTRO");

                // Moves to MacChainFragment inside this activity under the tag "MACCHAIN", with
                // TYPE telling that fragment it came from the intro page.
                LayoutNavigation.BaseFragmentMove<MacChainFragment>(wActivity, b, "MACCHAIN");
                result = true;
            }
            else if (url.Contains("mediajavascript:"))
            {
                // Renaming the prefix turns "mediajavascript:play()" into "javascript:play()",
                // which is then run in the same page instead of being navigated to.
                view.EvaluateJavascript(url.Replace("mediajavascript", "javascript"), null);
                result = true;
            }
            else if (url.Contains("/share/facebook"))
            {
                // Each of the three share paths hands the decoded URL to whatever app handles an
                // ordinary view intent.
                Intent intent = new Intent(Intent.ActionView);
                intent.SetData(Uri.Parse(url));
                wActivity.StartActivity(intent);
                result = true;
            }
            else if (url.Contains("/share/twitter"))
            {
                Intent intent = new Intent(Intent.ActionView);
                intent.SetData(Uri.Parse(url));
                wActivity.StartActivity(intent);
                result = true;
            }
            else if (url.Contains("/share/tumblr"))
            {
                Intent intent = new Intent(Intent.ActionView);
                intent.SetData(Uri.Parse(url));
                wActivity.StartActivity(intent);
                result = true;
            }
            else if (url.Contains("mailto:?subject="))
            {
                // For "mailto:?subject=Hi&body=See you" the split gives "subject=Hi" and "body=See
                // you", so the subject is "Hi" and the text "See you"; the limit of 2 keeps any
                // later '&' inside the text.
                string[] splitUrl = url.Replace("mailto:?", "").Split('&', 2);
                Intent intent = new Intent(Intent.ActionSendto);
                intent.SetData(Uri.Parse("mailto:"));
                intent.PutExtra(Intent.ExtraSubject, splitUrl[0].Split('=', 2)[1]);
                // A mailto link with only a subject still opens the composer, just without a body.
                if (splitUrl.Length > 1)
                    intent.PutExtra(Intent.ExtraText, splitUrl[1].Split('=', 2)[1]);
                wActivity.StartActivity(intent);
                result = true;
            }
            else
            {
                // Markers below are checked only when none of the earlier ones matched, and all of
                // them end at the shared result = true.
                if (url.StartsWith("https://www.youtube.com/"))
                {
                    Intent intent = new Intent(Intent.ActionView, Uri.Parse(url));
                    wActivity.StartActivity(intent);
                    result = true;
                }
                else if (url.Contains("APPROOM1^"))
                {
                    string[] splitUrl = url.Split('^');
                    Intent intent = new Intent(Intent.ActionView, Uri.Parse(splitUrl[1]));
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.left_right, Resource.Animation.hold);
                }
                else if (url.Contains("APPROOM2^"))
                {
                    string[] splitUrl = url.Split('^');
                    Intent intent = new Intent(Intent.ActionView, Uri.Parse(splitUrl[1]));
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.left_right, Resource.Animation.hold);
                }
                else if (url.Contains("APPROOM3^"))
                {
                    string[] splitUrl = url.Split('^');
                    Intent intent = new Intent(Intent.ActionView, Uri.Parse(splitUrl[1]));
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.left_right, Resource.Animation.hold);
                }
                else if (url.Contains("APPROOM4^"))
                {
                    string[] splitUrl = url.Split('^');
                    Intent intent = new Intent(Intent.ActionView, Uri.Parse(splitUrl[1]));
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.left_right, Resource.Animation.hold);
                }
                else if (url.Contains("^KAKAOPLUS"))
                {
                    // Opens the channel in the app when its package is installed, and otherwise
                    // the same channel's web page in a browser.
                    bool result_talk = Util.getPackageList(wActivity, "com.kakao.talk");
                    if (result_talk)
                    {
                        Intent intent = new Intent(Intent.ActionView);
                        intent.SetData(Uri.Parse("kakaoplus://plusfriend/home/@lanraria"));
                        wActivity.StartActivity(intent);
                        wActivity.OverridePendingTransition(Resource.Animation.left_right, Resource.Animation.hold);
                    }
                    else
                    {
                        wActivity.RunOnUiThread(delegate
                        {
                            Intent intent = new Intent(Intent.ActionView, Uri.Parse("http://plus.kakao.com/home/@lanraria"));
                            wActivity.StartActivity(intent);
                            wActivity.OverridePendingTransition(Resource.Animation.left_right, Resource.Animation.hold);
                        });
                    }
                }
                else if (url.Contains("^ONLINECONTRIBUTION"))
                {
                    // Pops the top back-stack entry before starting the contribution activity,
                    // then finishes this activity so it is not left behind it.
                    wActivity.RunOnUiThread(delegate
                    {
                        wActivity.SupportFragmentManager.PopBackStackImmediate();
                        Intent intent = new Intent(wActivity, typeof(OnlineContributionActivity));
                        intent.SetFlags(ActivityFlags.NoAnimation);
                        intent.AddFlags(ActivityFlags.NewTask);
                        wActivity.StartActivity(intent);
                        wActivity.OverridePendingTransition(Resource.Animation.left_right, Resource.Animation.hold);
                        wActivity.Finish();
                    });
                }
                else if (url.Contains("^ONAIRCHURCHSCHOOL"))
                {
                    // Opens one fixed notice, index 1778, in NewsViewFragment in the notice mode.
                    Bundle args = new Bundle();
                    args.PutInt("TYPE", (int)NewsViewFragment.Noticefile.Notice);
                    args.PutInt("Idx", 1778);
                    LayoutNavigation.BaseFragmentMove<NewsViewFragment>(wActivity, args, "NOTICEVIEW");
                }
                else if (url.Contains("^BROWSER"))
                {
                    string[] splitUrl = url.Split('^');
                    Intent intent = new Intent(Intent.ActionView, Uri.Parse(splitUrl[2]));
                    wActivity.StartActivity(intent);
                    wActivity.OverridePendingTransition(Resource.Animation.left_right, Resource.Animation.hold);
                }
                // Reached whether or not any marker matched, so an unrecognised URL is simply not
                // loaded.
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Runs after each page load and assumes both views are present in the activity's current
        /// layout, since neither lookup is null-checked.
        /// </summary>
        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);

            ProgressBar wIntroProgressBar = wActivity.FindViewById<ProgressBar>(Resource.Id.mProgressBar);
            wIntroProgressBar.Activated = false;
            wIntroProgressBar.Clickable = true;
            // Gone rather than Invisible, so the bar stops taking up layout space once the page
            // has loaded.
            wIntroProgressBar.Visibility = Android.Views.ViewStates.Gone;

            WebView webView = wActivity.FindViewById<WebView>(Resource.Id.CommonWebView);
            webView.Visibility = Android.Views.ViewStates.Visible;
        }
    }
}
