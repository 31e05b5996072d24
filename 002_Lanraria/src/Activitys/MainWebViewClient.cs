/*
 * Intercepts every link the main web page tries to follow and turns it into a native action: a
 * fragment switch, a new activity, an external viewer, or nothing at all. ShouldOverrideUrlLoading
 * first checks connectivity, then URL-decodes the link and tests it for marker substrings in a
 * fixed order, where the first match wins. Many markers are delimited by '^', and the pieces after
 * splitting carry the parameters. Each branch uses the stored activity for resources, intents,
 * fragment moves and finishing. Page start and finish callbacks hide the WebView and then show it
 * again.
 */
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using System;
using System.Web;
using Lanraria.CommonCodes;
using Lanraria.Fragments;
using AlertDialog = Android.App.AlertDialog;
using Uri = Android.Net.Uri;

namespace Lanraria.Activitys
{
    /// <summary>
    /// WebViewClient for the main screen, which answers link clicks with native navigation and
    /// keeps the view hidden while a page loads.
    /// </summary>
    public class MainWebViewClient : WebViewClient
    {
        /// <summary>
        /// Host activity used for string resources, starting intents, fragment navigation,
        /// transitions and Finish(); it is set once in the constructor and is never replaced.
        /// </summary>
        AppCompatActivity wActivity;

        /// <summary>
        /// The activity passed here must outlive the WebView's use of this client, because every
        /// handler below calls back into it.
        /// </summary>
        public MainWebViewClient(AppCompatActivity activity)
        {
            wActivity = activity;
        }

        /// <summary>
        /// ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함.
        /// 참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead
        /// </summary>
        /// <param name="view"></param>
        /// <param name="urlEncode"></param>
        /// <returns></returns>
        [Obsolete("ShouldOverrideUrlLoading(WebView view, string urlEncode)은 API 23 이상부터는 사용되지 않음으로 표시되지만 작동한다. 모든 안드로이드 버전에서 지원함. " +
            "참고 https://stackoverflow.com/questions/36484074/is-shouldoverrideurlloading-really-deprecated-what-can-i-use-instead")]
        public override bool ShouldOverrideUrlLoading(WebView view, string urlEncode)
        {
            // Connectivity is checked before any routing, so while offline no marker is examined
            // and the click only produces a toast.
            NetworkInfo activeNetwork = Util.GetConnectionStatus(wActivity);
            bool isConnected = activeNetwork != null && activeNetwork.IsConnected;

            if (isConnected)
            {
                // Decoding comes before matching so that an encoded marker such as "%5EBANNER"
                // becomes "^BANNER" and the Contains tests and '^' splits can find it.
                string url = HttpUtility.UrlDecode(urlEncode);

                /* 메인 화면 배너 링크 */
                if (url.Contains("^BANNER"))
                {
                    String[] tempBannerURL = url.Split('^');

                    /* 설교를 눌렀을 경우 시리즈 설교를 연동합니다. */
                    if (url.Contains(wActivity.Resources.GetString(Resource.String.Sermon)))
                    {
                        // TYPE is tested on the whole decoded URL, not only on segment 0. A sermon
                        // banner with neither TYPE=S nor TYPE=M falls out of this block and
                        // continues into the second chain below.
                        if (url.Contains("TYPE=S"))
                        {
                            int nLastURLIdx = tempBannerURL[0].ToLower().LastIndexOf("idx=");
                            // Takes at most 10 characters after the last "idx=" and keeps the part
                            // before '&'. For example, "...idx=123&TYPE=S" gives "123&TYPE=S" (10
                            // chars), and the split yields "123".
                            String[] seq = tempBannerURL[0].Substring(nLastURLIdx + 4, Math.Min(10, tempBannerURL[0].Length - (nLastURLIdx + 4))).Split('&');
                            // Builds the series list address from the app's base url resource plus
                            // the extracted sequence, with Stype=S.
                            string sSermonListURL = string.Format("{0}{1}{2}{3}", wActivity.Resources.GetString(Resource.String.url), "/Sermon/SermonList.aspx?Seq=", seq[0], "&Stype=S");

                            // Fragment navigation is posted to the UI thread; the method returns
                            // true right away, before the posted move runs.
                            wActivity.RunOnUiThread(() =>
                            {
                                Bundle bundle = new Bundle();
                                bundle.PutString("TYPE", "MAIN");
                                bundle.PutString("Path", sSermonListURL);

                                LayoutNavigation.BaseFragmentMove<SeriesSermonListFragment>(wActivity, bundle, "SERIESSERMONLIST");
                            });

                            return true;
                        }
                        else if (url.Contains("TYPE=M"))
                        {
                            int nLastURLIdx = tempBannerURL[0].ToLower().LastIndexOf("idx=");
                            // Unlike the TYPE=S case, everything after "idx=" up to the end of
                            // segment 0 is kept, with no cut at '&'; for example "...?idx=45"
                            // gives "45".
                            string seq = tempBannerURL[0].Substring(nLastURLIdx + 4, tempBannerURL[0].Length - (nLastURLIdx + 4));
                            string sermonViewURL = string.Format("{0}{1}{2}{3}", wActivity.Resources.GetString(Resource.String.url), "/Sermon/SermonView.aspx?Seq=", seq, "&Stype=M");

                            wActivity.RunOnUiThread(() =>
                            {
                                Bundle bundle = new Bundle();
                                bundle.PutString("TYPE", "MAIN");
                                bundle.PutString("Path", sermonViewURL);

                                LayoutNavigation.BaseFragmentMove<SermonViewFragment>(wActivity, bundle, "SERMONVIEW");
                            });

                            return true;
                        }
                    }
                    else
                    {
                        /* 새창에서 URL을 열어준다. */
                        if (!tempBannerURL[0].Contains(wActivity.Resources.GetString(Resource.String.url)))
                        {
                            Intent browserIntent = new Intent(Intent.ActionView, Uri.Parse(tempBannerURL[0]));
                            wActivity.StartActivity(browserIntent);
                            return true;
                        }
                        
                        return true;
                    }
                }
                else if (url.Contains("^NOTICE"))
                {
                    // Expects at least three '^' segments, with an integer in segment 2; for
                    // example "x^NOTICE^17" gives Idx 17.
                    String[] noticeUrl = url.Split('^');

                    Bundle bundle = new Bundle();
                    bundle.PutBoolean("MAIN", true);
                    // The notice and news branches differ only in this TYPE value and the fragment
                    // tag; both open NewsViewFragment with MAIN set to true.
                    bundle.PutInt("TYPE", (int)NewsViewFragment.Noticefile.Notice); /* 공지 : 1, 뉴스 : 2 */
                    bundle.PutInt("Idx", Convert.ToInt32(noticeUrl[2]));

                    LayoutNavigation.BaseFragmentMove<NewsViewFragment>(wActivity, bundle, "NOTICEVIEW");

                    return true;
                }
                else if (url.Contains("^NEWS"))
                {
                    String[] newsUrl = url.Split('^');

                    Bundle bundle = new Bundle();
                    bundle.PutBoolean("MAIN", true);
                    bundle.PutInt("TYPE", (int)NewsViewFragment.Noticefile.News);
                    bundle.PutInt("Idx", Convert.ToInt32(newsUrl[2]));

                    LayoutNavigation.BaseFragmentMove<NewsViewFragment>(wActivity, bundle, "NEWSVIEW");

                    return true;
                }

                // The second chain runs only when no ^BANNER, ^NOTICE or ^NEWS branch returned. A
                // plain SermonView.aspx link passes the full decoded URL as Path.
                if (url.Contains("SermonView.aspx"))
                {
                    wActivity.RunOnUiThread(() =>
                    {
                        Bundle bundle = new Bundle();
                        bundle.PutString("TYPE", "MAIN");
                        bundle.PutString("Path", url);

                        LayoutNavigation.BaseFragmentMove<SermonViewFragment>(wActivity, bundle, "SERMONVIEW");
                    });

                    return true;
                }
                else if (url.Contains("^SERMONLIST"))
                {
                    // Segment 2 becomes the "category" extra, so a link such as "x^SERMONLIST^abc"
                    // sends category "abc".
                    String[] sermonListUrl = url.Split('^');

                    wActivity.RunOnUiThread(() =>
                    {
                        // Unlike the fragment branches, this starts a separate activity with
                        // NoAnimation and NewTask, and the current activity is left running.
                        Intent intent = new Intent(wActivity, typeof(TotalSermonListActivity));
                        intent.SetFlags(ActivityFlags.NoAnimation);
                        intent.AddFlags(ActivityFlags.NewTask);
                        intent.PutExtra("type", 0);
                        intent.PutExtra("category", sermonListUrl[2]);

                        wActivity.StartActivity(intent);
                    });
                }
                else if (url.Contains("^Mac"))
                {
                    /* ^Mac + 월 + 일 */
                    String[] macchainUrl = url.Split('^');
                    Bundle bundle = new Bundle();
                    bundle.PutString("Month", macchainUrl[1]);
                    bundle.PutString("Day", macchainUrl[2]);
                    bundle.PutString("Num", macchainUrl[3].Replace("Mac", ""));
                    bundle.PutString("TYPE", "MAIN");

                    LayoutNavigation.BaseFragmentMove<MacChainFragment>(wActivity, bundle, "MACCHAIN");

                    return true;
                }
                else if (url.Contains("^QT1"))
                {
                    // The ^QT1 to ^QT6 branches are identical except for the "type" extra, which
                    // runs 0 to 5. Each one starts TotalQTActivity with a fade transition and
                    // finishes the current activity.
                    wActivity.RunOnUiThread(() =>
                    {
                        Intent intent = new Intent(wActivity, typeof(TotalQTActivity));
                        intent.SetFlags(ActivityFlags.NoAnimation);
                        intent.AddFlags(ActivityFlags.NewTask);
                        intent.PutExtra("type", 0);

                        wActivity.StartActivity(intent);
                        wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                        wActivity.Finish();
                    });
                }
                else if (url.Contains("^QT2"))
                {
                    wActivity.RunOnUiThread(() =>
                    {
                        Intent intent = new Intent(wActivity, typeof(TotalQTActivity));
                        intent.SetFlags(ActivityFlags.NoAnimation);
                        intent.AddFlags(ActivityFlags.NewTask);
                        intent.PutExtra("type", 1);

                        wActivity.StartActivity(intent);
                        wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                        wActivity.Finish();
                    });
                }
                else if (url.Contains("^QT3"))
                {
                    wActivity.RunOnUiThread(() =>
                    {
                        Intent intent = new Intent(wActivity, typeof(TotalQTActivity));
                        intent.SetFlags(ActivityFlags.NoAnimation);
                        intent.AddFlags(ActivityFlags.NewTask);
                        intent.PutExtra("type", 2);

                        wActivity.StartActivity(intent);
                        wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                        wActivity.Finish();
                    });
                }
                else if (url.Contains("^QT4"))
                {
                    wActivity.RunOnUiThread(() =>
                    {
                        Intent intent = new Intent(wActivity, typeof(TotalQTActivity));
                        intent.SetFlags(ActivityFlags.NoAnimation);
                        intent.AddFlags(ActivityFlags.NewTask);
                        intent.PutExtra("type", 3);

                        wActivity.StartActivity(intent);
                        wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                        wActivity.Finish();
                    });
                }
                else if (url.Contains("^QT5"))
                {
                    wActivity.RunOnUiThread(() =>
                    {
                        Intent intent = new Intent(wActivity, typeof(TotalQTActivity));
                        intent.SetFlags(ActivityFlags.NoAnimation);
                        intent.AddFlags(ActivityFlags.NewTask);
                        intent.PutExtra("type", 4);

                        wActivity.StartActivity(intent);
                        wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                        wActivity.Finish();
                    });
                }
                else if (url.Contains("^QT6"))
                {
                    wActivity.RunOnUiThread(() =>
                    {
                        Intent intent = new Intent(wActivity, typeof(TotalQTActivity));
                        intent.SetFlags(ActivityFlags.NoAnimation);
                        intent.AddFlags(ActivityFlags.NewTask);
                        intent.PutExtra("type", 5);

                        wActivity.StartActivity(intent);
                        wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                        wActivity.Finish();
                    });
                }
                else if (url.Contains("^GRACEMISSION"))
                {
                    wActivity.RunOnUiThread(() =>
                    {
                        Intent intent = new Intent(wActivity, typeof(TotalQTActivity));
                        intent.SetFlags(ActivityFlags.NoAnimation);
                        intent.AddFlags(ActivityFlags.NewTask);
                        // Sends type 3, the same value the ^QT4 branch sends.
                        intent.PutExtra("type", 3);

                        wActivity.StartActivity(intent);
                        wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                        wActivity.Finish();
                    });
                }
                else if (url.Contains("NEWSPAPER_IMAGE"))
                {
                    // The dialog is built before the try so that both the no-viewer path and the
                    // exception path can show it with their own message.
                    AlertDialog.Builder alert = new AlertDialog.Builder(wActivity);
                    AlertDialog alertDialog = alert.Create();
                    alertDialog.SetTitle("경고");
                    alertDialog.SetIcon(Android.Resource.Drawable.IcDialogAlert);
                    alertDialog.SetButton("확인", (sender, e) =>{});

                    try
                    {
                        // The PDF address is segment 1, the part after the first '^'. The ^PDF
                        // branch below uses segment 0 instead.
                        String[] pdfUrl = url.Split('^');

                        Intent intent = new Intent(Intent.ActionView);
                        // The explicit "application/pdf" type makes the intent match only
                        // activities that declare PDF support.
                        intent.SetDataAndType(Uri.Parse(pdfUrl[1]), "application/pdf");
                        intent.SetFlags(ActivityFlags.ClearTop);

                        // Querying resolvers first means StartActivity is called only when some
                        // installed app can take the intent; otherwise the user sees the message
                        // instead.
                        var resInfoList = wActivity.PackageManager.QueryIntentActivities(intent, PackageInfoFlags.Activities);

                        if (resInfoList.Count > 0)
                        {
                            wActivity.StartActivity(intent);
                            wActivity.OverridePendingTransition(Resource.Animation.slide_up_in, Resource.Animation.slide_down_out);
                        }
                        else
                        {
                            alertDialog.SetMessage("pdf파일을 실행 할 앱이 없습니다.");
                            alertDialog.Show();
                        }
                    }
                    catch (Exception)
                    {
                        alertDialog.SetMessage("pdf파일 실행 중 오류가 발생했습니다.");
                        alertDialog.Show();
                    }

                    return true;
                }
                else if (url.Contains("PRAYERCARD_IMG"))
                {
                    // 기도카드 image URL
                    AlertDialog.Builder alert = new AlertDialog.Builder(wActivity);
                    AlertDialog alertDialog = alert.Create();
                    alertDialog.SetTitle("경고");
                    alertDialog.SetIcon(Android.Resource.Drawable.IcDialogAlert);
                    alertDialog.SetButton("확인", (sender, e) => { });

                    try
                    {
                        String[] imageUrl = url.Split('^');
                        // The MIME type is derived from the file extension; for example
                        // ".../card.png" gives ".png", then "image/png". A path with no extension
                        // gives "image/".
                        String extension = System.IO.Path.GetExtension(imageUrl[1]);
                        String mimeType = string.Format("image/{0}", extension.Replace(".", ""));

                        Intent intent = new Intent(Intent.ActionView);
                        intent.SetDataAndType(Uri.Parse(imageUrl[1]), mimeType);
                        intent.SetFlags(ActivityFlags.ClearTop);

                        var resInfoList = wActivity.PackageManager.QueryIntentActivities(intent, PackageInfoFlags.Activities);

                        if (resInfoList.Count > 0)
                        {
                            wActivity.StartActivity(intent);
                            wActivity.OverridePendingTransition(Resource.Animation.slide_up_in, Resource.Animation.slide_down_out);
                        }
                        else
                        {
                            alertDialog.SetMessage("이미지 파일을 실행 할 앱이 없습니다.");
                            alertDialog.Show();
                        }

                    }
                    catch (Exception)
                    {
                        alertDialog.SetMessage("이미지 파일 실행 중 오류가 발생했습니다.");
                        alertDialog.Show();
                    }

                    return true;
                }
                else if (url.Contains("FAMILYWORSHIP"))
                {
                    // 가정예배 문답 URL
                    wActivity.RunOnUiThread(() =>
                    {
                        // The FAMILYWORSHIP and CATECHISM branches both restart IntroActivity,
                        // passing TYPE 7 and 14 respectively, and then finish the current
                        // activity.
                        Intent intent = new Intent(wActivity, typeof(IntroActivity));
                        intent.SetFlags(ActivityFlags.NoAnimation);
                        intent.AddFlags(ActivityFlags.NewTask);
                        intent.PutExtra("TYPE", 7);

                        wActivity.StartActivity(intent);
                        wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                        wActivity.Finish();
                    });
                }
                else if (url.Contains("CATECHISM"))
                {
                    // 요리무답 URL
                    wActivity.RunOnUiThread(() =>
                    {
                        Intent intent = new Intent(wActivity, typeof(IntroActivity));
                        intent.SetFlags(ActivityFlags.NoAnimation);
                        intent.AddFlags(ActivityFlags.NewTask);
                        intent.PutExtra("TYPE", 14);

                        wActivity.StartActivity(intent);
                        wActivity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                        wActivity.Finish();
                    });
                }
                else if(url.Contains("^GOMGOM2"))
                {
                    wActivity.RunOnUiThread(() =>
                    {
                        // The split happens inside the posted action, and segment 2 is appended
                        // verbatim as the query string of the GomgomView page; for example
                        // "x^GOMGOM2^seq=5" gives ".../Meditation/GomgomView.aspx?seq=5".
                        String[] tempMainURL = url.Split('^');
                        Bundle bundle = new Bundle();
                        bundle.PutString("type", "main");
                        bundle.PutString("Path", string.Format("{0}/Meditation/GomgomView.aspx?{1}", wActivity.Resources.GetString(Resource.String.url), tempMainURL[2]));

                        LayoutNavigation.BaseFragmentMove<GomGom2Fragment>(wActivity, bundle, "GOMGOM2");
                    });
                }
                else if (url.Contains("^PDF"))
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(wActivity);
                    AlertDialog alertDialog = alert.Create();
                    alertDialog.SetTitle("경고");
                    alertDialog.SetIcon(Android.Resource.Drawable.IcDialogAlert);
                    alertDialog.SetButton("확인", (sender, e) => { });

                    try
                    {
                        String[] pdfUrl = url.Split('^');

                        Intent intent = new Intent(Intent.ActionView);
                        intent.SetDataAndType(Uri.Parse(pdfUrl[0]), "application/pdf");
                        intent.SetFlags(ActivityFlags.ClearTop);

                        var resInfoList = wActivity.PackageManager.QueryIntentActivities(intent, PackageInfoFlags.Activities);

                        if (resInfoList.Count > 0)
                        {
                            wActivity.StartActivity(intent);
                            wActivity.OverridePendingTransition(Resource.Animation.slide_up_in, Resource.Animation.slide_down_out);
                        }
                        else
                        {
                            alertDialog.SetMessage("pdf파일을 실행 할 앱이 없습니다.");
                            alertDialog.Show();
                        }
                    }
                    catch (Exception)
                    {
                        alertDialog.SetMessage("pdf파일 실행 중 오류가 발생했습니다.");
                        alertDialog.Show();
                    }

                    return true;
                }
            }
            else
            {
                // While offline, the click is consumed and the page stays where it is.
                Toast.MakeText(wActivity, "LTE / Wi-fi 연결이 필요합니다", ToastLength.Short).Show();
                return true;
            }

            // Branches that do not return on their own (SERMONLIST, QT, GRACEMISSION,
            // FAMILYWORSHIP, CATECHISM, GOMGOM2) and any URL that matches no marker end here.
            // Every path returns true, so the WebView never loads a clicked link itself.
            return true;
        }

        public override void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
        {
            base.OnPageStarted(view, url, favicon);
            // Hiding the view at load start keeps a partly rendered page from showing until
            // OnPageFinished makes it visible again.
            view.Visibility = Android.Views.ViewStates.Invisible;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            // This is the only place the view is made visible again, so a load that never finishes
            // leaves the WebView hidden.
            view.Visibility = Android.Views.ViewStates.Visible;
        }
    }
}
