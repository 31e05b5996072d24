/*
 * Static helpers for the app's screens. They build Facebook and Twitter links from the page fields
 * at the top and make blocking HTTP calls: page HTML, Vimeo API JSON, Vimeo thumbnail XML, image
 * bytes turned into a Bitmap, and a HEAD request to test existence. They also query launcher
 * packages, build Bible-reference strings from '^'- and '|'-delimited records, report storage
 * space and byte sizes as text, get the device name, open a share chooser and convert dp to
 * pixels. The only shared state is the public static URL and ID fields, which the social-link
 * methods read at call time.
 */
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Text.Format;
using Android.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;

namespace Lanraria.CommonCodes
{
    public class Util
    {
        /// <summary>공유주소</summary>
        public static string FLICKR_URL = "https://www.flickr.com/photos/examplechurch";
        public static string FLICKR_PAGE_ID = "00000000@N00";
        /// <summary>
        /// Used twice below: as the href inside the newer Facebook app link, and as the plain web
        /// link when the app is absent.
        /// </summary>
        public static string FACEBOOK_URL = "https://www.facebook.com/examplechurch";
        public static string FACEBOOK_PAGE_ID = "000000000000000";

        public static string TWITTER_URL = "https://mobile.twitter.com/examplechurch";
        public static string TWITTER_PAGE_ID = "examplechurch";

        public static string TWITTER_URL_LOST = "https://mobile.twitter.com/examplechurch_lost";
        /// <summary>
        /// Screen name used the same way by getTwitterPageURLLOST.
        /// </summary>
        public static string TWITTER_PAGE_ID_LOST = "examplechurch_lost";

        /// <summary>
        /// HTML를 다운로드 받는 함수
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetHtml(string url)
        {
            string strHTML = string.Empty;
            HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(url);
            // GetResponse blocks until headers arrive and throws WebException for error statuses.
            // Nothing here catches it, so failures reach the caller.
            HttpWebResponse result = (HttpWebResponse)myReq.GetResponse();

            // Only a 200 response is read; other successful statuses return the empty string.
            if (result.StatusCode == HttpStatusCode.OK)
            {
                Stream receiveStream = result.GetResponseStream();
                StreamReader readerStream = null;

                // A charset reported by the response picks the decoder; without one, the
                // StreamReader default, UTF-8, is used.
                if (result.CharacterSet == null)
                    readerStream = new StreamReader(receiveStream);
                else
                    readerStream = new StreamReader(receiveStream, Encoding.GetEncoding(result.CharacterSet));

                strHTML = readerStream.ReadToEnd();

                result.Close();
                readerStream.Close();
            }

            return strHTML;
        }

        /// <summary>
        /// 현재 네트워킹 상태를 구하는 방법
        /// </summary>
        /// <param name="app"></param>
        /// <returns></returns>
        public static NetworkInfo GetConnectionStatus(Android.App.Activity app)
        {
            // ActiveNetworkInfo is null when no network is active, so callers must check the
            // returned value for null.
            var connectivityManager = (ConnectivityManager)app.GetSystemService(Android.Content.Context.ConnectivityService);
            NetworkInfo activeConnection = connectivityManager.ActiveNetworkInfo;

            foreach (var ni in connectivityManager.GetAllNetworks())
            {
                var nt = connectivityManager.GetNetworkInfo(ni);

                //단말기의 상태를 얻어옴
                if (nt.Type == ConnectivityType.Mobile) //모바일(3G/LTE) 사용가능
                {
                    
                }
                else if (nt.Type == ConnectivityType.Wifi)  //wifi 사용가능
                {
                    
                }
            }

            return activeConnection;
        }

        /// <summary>
        /// 설치된 어플리케이션 패키지명 추출
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string getPackageNames(Context context)
        {
            string packageList = string.Empty;

            PackageManager pkgMgr = context.PackageManager;
            IList<ResolveInfo> mApps;

            // ACTION_MAIN with CATEGORY_LAUNCHER matches only apps that show a launcher icon, so
            // packages without one are not listed.
            Intent mainIntent = new Intent(Intent.ActionMain, null);
            mainIntent.AddCategory(Intent.CategoryLauncher);

            mApps = pkgMgr.QueryIntentActivities(mainIntent, 0);
            for (int i = 0; i < mApps.Count; i++)
            {
                // Each launcher activity adds 'package && activity<br />'. An app with two
                // launcher activities appears twice, and no matches give an empty string.
                packageList += mApps[i].ActivityInfo.PackageName + " && " + mApps[i].ActivityInfo.Name + "<br />";
            }

            return packageList;
        }

        /// <summary>
        /// 설치된 어플리케이션 패키지명 체크
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static Boolean getPackageList(Context context, string packageName)
        {
            Boolean packageYN = false;

            PackageManager pkgMgr = context.PackageManager;
            IList<ResolveInfo> mApps;

            Intent mainIntent = new Intent(Intent.ActionMain, null);
            mainIntent.AddCategory(Intent.CategoryLauncher);

            mApps = pkgMgr.QueryIntentActivities(mainIntent, 0);

            try
            {
                for (int i = 0; i < mApps.Count; i++)
                {
                    // This is a prefix match, not equality: a query for com.example also matches
                    // com.example.tools.
                    if (mApps[i].ActivityInfo.PackageName.StartsWith(packageName))
                    {
                        packageYN = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                string result = ex.Message;
                // Any exception during the scan, such as a null packageName making StartsWith
                // throw, yields false.
                packageYN = false;
            }

            return packageYN;
        }

        /// <summary>
        /// 페이스북 정보반환
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string getFacebookPageURL(Context context)
        {
            PackageManager packageManager = context.PackageManager;
            try
            {
                // GetPackageInfo throws NameNotFoundException when the Facebook app is not
                // installed, which sends control to the catch and the plain web URL.
                int versionCode = packageManager.GetPackageInfo("com.facebook.katana", 0).VersionCode;
                // Installed versions at or above this version code get the facewebmodal link
                // carrying the full page URL; lower versions get the page-ID link.
                if (versionCode >= 3002850)
                {
                    //최신버전 페이스북 사용
                    return "fb://facewebmodal/f?href=" + FACEBOOK_URL;
                }
                else
                {
                    //구버전 페이스북 사용
                    return "fb://page/?id=" + FACEBOOK_PAGE_ID;
                }
            }
            catch (PackageManager.NameNotFoundException e)
            {
                string result = e.Message; //현제 앱설치안되어있음

                return FACEBOOK_URL;
            }
        }

        /// <summary>
        /// 트위터 정보반환
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string getTwitterPageURL(Context context)
        {
            try
            {
                //앱설치 할때 앱으로 열림
                return "twitter://user?screen_name=" + TWITTER_PAGE_ID;
            }
            catch (Exception ex)
            {
                //현제 앱설치안되어있음
                string result = ex.Message;

                return "https://twitter.com/#!/" + TWITTER_PAGE_ID;
            }
        }

        /// <summary>
        /// 트위터(LOST) 정보반환
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string getTwitterPageURLLOST(Context context)
        {
            // Same as getTwitterPageURL, but with TWITTER_PAGE_ID_LOST.
            try
            {
                //앱설치 할때 앱으로 열림
                return "twitter://user?screen_name=" + TWITTER_PAGE_ID_LOST;
            }
            catch (Exception ex)
            {
                //현제 앱설치안되어있음
                string result = ex.Message;

                return "https://twitter.com/#!/" + TWITTER_PAGE_ID_LOST;
            }
        }

        /// <summary>
        /// 오디오 플레이어를 멈추고 해제 (준비 중인 플레이어는 멈출 수 없어 재생 중일 때만 Stop)
        /// </summary>
        public static void ReleaseMediaPlayer(ref Android.Media.MediaPlayer mediaPlayer)
        {
            // The ref parameter lets this method set the caller's variable to null, so a second
            // call on the same variable does nothing.
            if (mediaPlayer != null)
            {
                if (mediaPlayer.IsPlaying)
                    mediaPlayer.Stop();
                // Reset returns the player to its idle state before Dispose releases it.
                mediaPlayer.Reset();
                mediaPlayer.Dispose();
                mediaPlayer = null;
            }
        }

        public static string GETVimeoData(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);

            request.Method = "GET";

            // The Accept header asks the Vimeo API for its version 3.0 JSON media type, and the
            // raw response body is returned unparsed.
            request.Accept = "application/vnd.vimeo.*+json;version=3.0";
            // There is no try/catch, so network and HTTP errors reach the caller as WebException.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();

            Stream receiveStream = response.GetResponseStream();
            StreamReader reader = new StreamReader(receiveStream);

            string responseData = reader.ReadToEnd();
            reader.Close();
            response.Close();

            return responseData;
        }

        /// <summary>
        /// VimeoPreview 이미지
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetVimeoPreviewImage(string url)
        {
            try
            {
                // The last '/'-separated segment of the HTML-encoded URL is taken as the video ID.
                // A URL ending in /123456 gives 123456, while a trailing slash gives an empty ID
                // and ends in the catch.
                string newUrl = System.Net.WebUtility.HtmlEncode(url);
                int start = newUrl.LastIndexOf(".com");
                string[] spt = newUrl.Split('/');

                XmlDocument doc = new XmlDocument();
                // DTDs in the downloaded XML are ignored rather than processed.
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore };
                using (XmlReader reader = XmlReader.Create("http://vimeo.com/api/v2/video/" + spt[spt.Count() - 1] + ".xml", settings))
                    doc.Load(reader);
                XmlElement root = doc.DocumentElement;

                // Reads the text of thumbnail_large under the root's first child, which is the
                // first video entry. A missing node throws NullReferenceException, which the catch
                // turns into the fixed default image URL.
                string imageUrl = root.FirstChild.SelectSingleNode("thumbnail_large").ChildNodes[0].Value;

                return imageUrl;
            }
            catch(Exception ex)
            {
                string result = ex.ToString();

                return "http://www.church.example/image/ko-kr/common/none_img.png";
            }

        }


        /// <summary>
        /// 성경 구절 추출
        /// </summary>
        /// <returns></returns>
        public static string GetBibleContent(string Bible)
        {
            // Input is one or more references separated by '|'. Each is a '^'-separated record
            // whose fields 1, 3, 4, 6 and 7 are the book label, start chapter, start verse, end
            // chapter and end verse. Every record needs at least eight fields, or indexing throws.
            string[] data = Bible.Split('|');
            string comma = data.Length > 1 ? ", " : "";
            string result = "";

            foreach (string Row in data)
            {
                string[] txt = Row.Split('^');
                // Example: record 'a^John^b^3^16^c^3^18' has equal chapters and different verses,
                // giving 'John 3:16~18'. With 'a^John^b^3^16^c^4^2' the chapters differ, giving
                // 'John 3:16~4:2'.
                if (txt[3] == txt[6])
                {
                    if (txt[4] == txt[7])
                        result += $"{txt[1]} {txt[3]}:{txt[4]}{comma}";
                    else
                        result += $"{txt[1]} {txt[3]}:{txt[4]}~{txt[7]}{comma}";
                }
                else
                {
                    result += $"{txt[1]} {txt[3]}:{txt[4]}~{txt[6]}:{txt[7]}{comma}";
                }
            }

            // With several records, each piece ends in ', ' and the last two characters are cut. A
            // single record has no separator, so nothing is cut.
            return data.Length > 1 ? result.Substring(0, result.Length - 2) : result;
        }

        /// <summary>
        /// 성경 구절 추출
        /// </summary>
        /// <returns></returns>
        public static string GetBibleContentL(string Bible)
        {
            string[] data = Bible.Split('|');
            string comma = data.Length > 1 ? ", " : "";

            string result = "";

            foreach (string Row in data)
            {
                string[] txt = Row.Split('^');
                // Uses the same record layout and branching as GetBibleContent, written with 장
                // (chapter) and 절 (verse). The John example gives 'John 3장 16절 ~ 18절'.
                if (txt[3] == txt[6])
                {
                    if (txt[4] == txt[7])
                        result += $"{txt[1]} {txt[3]}장 {txt[4]}절{comma}";
                    else
                        result += $"{txt[1]} {txt[3]}장 {txt[4]}절 ~ {txt[7]}절{comma}";
                }
                else
                {
                    result += $"{txt[1]} {txt[3]}장 {txt[4]}절 ~ {txt[6]}장 {txt[7]}절{comma}";
                }
            }

            return data.Length > 1 ? result.Substring(0, result.Length - 2) : result;
        }

        /// <summary>
        /// 성경 구절 추출(성경번호/장/편)
        /// </summary>
        /// <returns></returns>
        public static string GetBibleContents(string LabelF4, int DChapter, int DParagraph, int EChapter, int EParagraph)
        {
            // LabelF4 is trimmed and compared against 시, the Psalms label. Other books get
            // chapter-only text, '3장' for one chapter or '3장-5장' for a range, with no verses
            // shown.
            string result = string.Empty;

            //생명의 떡 / 말씀카드
            if (LabelF4.Trim() != "시" && DChapter == EChapter)
            {
                if (DParagraph == EParagraph)
                    result += $"{DChapter}장";
                else
                    result += $"{DChapter}장";
            }

            if (LabelF4.Trim() != "시" && DChapter != EChapter)
            {
                result += $"{DChapter}장-{EChapter}장";
            }

            //시편
            if (LabelF4.Trim() == "시")
            {
                // Psalms output: equal verse numbers give '23편' alone. Otherwise verses are shown,
                // as '23편1~6절' within one psalm or '1편3~2편4절' across psalms.
                if (DParagraph == EParagraph)
                    result += $"{DChapter}편";
                else if (DChapter != EChapter)
                    result += $"{DChapter}편{DParagraph}~{EChapter}편{EParagraph}절";
                else
                    result += $"{DChapter}편{DParagraph}~{EParagraph}절";
            }

            return result;
        }

        /// <summary>
        /// 성경 구절 추출(성경번호/장/편)
        /// </summary>
        /// <returns></returns>
        public static string GetBibleContents(string LabelF4, string DChapter, string DParagraph, string EChapter, string EParagraph)
        {
            // Same branching as the int overload, but chapters and verses are compared as strings
            // with ordinal ==, so '03' and '3' count as different.
            string result = string.Empty;

            //생명의 떡 / 말씀카드
            if (LabelF4.Trim() != "시" && DChapter == EChapter)
            {
                if (DParagraph == EParagraph)
                    result += $"{DChapter}장";
                else
                    result += $"{DChapter}장";
            }

            if (LabelF4.Trim() != "시" && DChapter != EChapter)
            {
                result += $"{DChapter}장-{EChapter}장";
            }

            //시편
            if (LabelF4.Trim() == "시")
            {
                if (DParagraph == EParagraph)
                    result += $"{DChapter}편";
                else if (DChapter != EChapter)
                    result += $"{DChapter}편{DParagraph}~{EChapter}편{EParagraph}절";
                else
                    result += $"{DChapter}편{DParagraph}~{EParagraph}절";
            }

            return result;
        }

        /// <summary>
        /// 사용가능 디바이스용량
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string DeviceFreeSpace(Context context)
        {
            Java.IO.File path = Android.OS.Environment.DataDirectory;
            StatFs stat = new StatFs(path.Path);
            // Free bytes are available blocks × block size, counting only blocks usable by the
            // app. FormatFileSize renders the total with locale-dependent units.
            long blockSize = stat.BlockSizeLong;
            long availableBlocks = stat.AvailableBlocksLong;

            return Formatter.FormatFileSize(context, availableBlocks * blockSize);
        }

        /// <summary>
        /// 외장 SD카드 사용가능 디바이스용량
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string DeviceExternalFreeSpace(Context context)
        {
            Java.IO.File path = Android.OS.Environment.ExternalStorageDirectory;
            string state = Android.OS.Environment.ExternalStorageState;
            string str = string.Empty;

            // Only the fully mounted state counts. Read-only, removed or unmounted storage returns
            // the Korean 'no SD card' message.
            if (Android.OS.Environment.MediaMounted.Equals(state))
            {
                StatFs stat = new StatFs(path.Path);
                long blockSize = stat.BlockSizeLong;
                long availableBlocks = stat.AvailableBlocksLong;

                str = Formatter.FormatFileSize(context, availableBlocks * blockSize);
            }
            else
            {
                str = "SD Card가 없습니다.";
            }

            return str;
        }

        /// <summary>
        /// 사용할 수 있는 디스크 용량 알아오기
        /// </summary>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public static string GetFileSize(double byteCount)
        {
            string size = "0 Bytes";

            // Thresholds are binary (1024-based). '##.##' keeps up to two decimals and drops
            // trailing zeros: 1,610,612,736 bytes gives '1.5 GB', and 1,048,576 bytes gives '1
            // MB'.
            if (byteCount >= 1073741824.0)
                size = String.Format("{0:##.##}", byteCount / 1073741824.0) + " GB";
            else if (byteCount >= 1048576.0)
                size = String.Format("{0:##.##}", byteCount / 1048576.0) + " MB";
            else if (byteCount >= 1024.0)
                size = String.Format("{0:##.##}", byteCount / 1024.0) + " KB";
            else if (byteCount > 0 && byteCount < 1024.0)
                size = byteCount.ToString() + " Bytes";

            // Zero, negative and NaN inputs fail every comparison and stay '0 Bytes'. Under 1024
            // the raw value is printed, e.g. '512 Bytes'.
            return size;
        }

        /// <summary>
        /// URL에 있는 이미지를 비트맵형식으로 변환
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;

            // A null or empty url returns null without making a request.
            if (!string.IsNullOrEmpty(url))
            {
                using (var webClient = new WebClient())
                {
                    // DownloadData blocks and throws WebException on failure, which is not caught
                    // here.
                    var imageBytes = webClient.DownloadData(url);
                    if (imageBytes != null && imageBytes.Length > 0)
                    {
                        // DecodeByteArray returns null when the bytes are not a decodable image,
                        // so a non-empty download can still yield null.
                        imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                    }
                }
            }

            return imageBitmap;
        }

        /// <summary>
        /// URL에 있는 파일 유무
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool FileExistCheck(string path)
        {
            bool result = false;

            //파일저장 위치
            string fileName = path;
            System.Net.HttpWebResponse response = null;

            try
            {
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(fileName);
                // HEAD asks for headers only, so existence is checked without downloading the
                // body.
                request.Method = "HEAD";
                response = (System.Net.HttpWebResponse)request.GetResponse();
                // Any response that arrives without an exception counts as existing. A
                // WebException, which covers 404 and other error statuses, leaves false. Other
                // exceptions, such as a malformed URL, are not caught.
                result = true;
            }
            catch (WebException ex)
            {
                Log.Debug("FileExistCheck", ex.ToString());
            }
            finally
            {
                if (response != null)
                {
                    // Closing releases the connection whether or not the request succeeded.
                    response.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// 디바이스 모델명
        /// </summary>
        /// <returns></returns>
        public static string getDeviceName()
        {
            string manufacturer = Android.OS.Build.Manufacturer;
            string model = Android.OS.Build.Model;
            // The case-insensitive prefix test avoids repeating the maker. Manufacturer 'maker'
            // with model 'maker X1' gives 'Maker X1', and with model 'X1' it also gives 'Maker
            // X1'.
            if (model.ToLower().StartsWith(manufacturer.ToLower()))
            {
                return capitalize(model);
            }
            else
            {
                return capitalize(manufacturer) + " " + model;
            }
        }

        /// <summary>
        /// capitalize 문자를 대문자로
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private static string capitalize(string s)
        {
            if (s == null || s.Length == 0)
            {
                return "";
            }
            char first = s[0];
            // Only the first character changes and the rest keeps its case, so 'eXample' becomes
            // 'EXample'.
            return char.IsUpper(first) ? s : Char.ToUpper(first) + s.Substring(1); //대문자 or 소문자 체크
        }

        /// <summary>
        /// 공유하기
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static void ShareLink(Android.App.Activity activity, string url)
        {
            Intent intent = new Intent(Intent.ActionSend);

            intent.SetType("text/plain");

            // url is a '^'-separated record: field 2 becomes the subject, field 1 the shared text,
            // and field 0 is ignored. Fewer than three fields throws IndexOutOfRangeException.
            string[] _urlArr = url.Split('^');

            intent.PutExtra(Intent.ExtraSubject, _urlArr[2]);
            intent.PutExtra(Intent.ExtraText, _urlArr[1]);

            Intent shareIntent = Intent.CreateChooser(intent, "공유");

            // Launches through a chooser titled 공유, with request code 0.
            activity.StartActivityForResult(shareIntent, 0);
        }

        /// <summary>
        /// dp ==> px로 변경(double)
        /// </summary>
        /// <param name="dp"></param>
        /// <param name="dpi"></param>
        /// <returns></returns>
        public static double ConvertDoublePx(float dp, float dpi)
        {
            // px = dp × dpi / 160, since 160 dpi is Android's baseline density: 10 dp at 480 dpi
            // is 30 px. Math.Round rounds halves to even, so 2.5 becomes 2.
            return System.Math.Round(dp * dpi / 160);
        }

        /// <summary>
        /// dp ==> px로 변경(int)
        /// </summary>
        /// <param name="dp"></param>
        /// <param name="dpi"></param>
        /// <returns></returns>
        public static int ConvertIntPx(float dp, float dpi)
        {
            // Same formula; Convert.ToInt32 throws OverflowException if the rounded value exceeds
            // the int range.
            return System.Convert.ToInt32(System.Math.Round(dp * dpi / 160));
        }

        /// <summary>
        /// dp ==> px로 변경(Rect)
        /// </summary>
        /// <param name="leftDp"></param>
        /// <param name="topDp"></param>
        /// <param name="rightDp"></param>
        /// <param name="bottomDp"></param>
        /// <param name="dpi"></param>
        /// <returns></returns>
        public static Rect ConvertRectPx(int leftDp, int topDp, int rightDp, int bottomDp, float dpi)
        {
            // Each edge is rounded on its own, so the pixel width can differ from a converted dp
            // width. At 240 dpi, left 1 dp becomes 1.5 → 2 and right 3 dp becomes 4.5 → 4, a width
            // of 2 px rather than 3.
            var left = System.Convert.ToInt32(System.Math.Round(leftDp * dpi / 160));
            var top = System.Convert.ToInt32(System.Math.Round(topDp * dpi / 160));
            var right = System.Convert.ToInt32(System.Math.Round(rightDp * dpi / 160));
            var bottom = System.Convert.ToInt32(System.Math.Round(bottomDp * dpi / 160));

            return new Rect(left, top, right, bottom);
        }

        /// <summary>
        /// dp ==> px로 변경(Point)
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="dpi"></param>
        /// <returns></returns>
        public static Point ConvertPointPx(int width, int height, float dpi)
        {
            // Converts a dp size, not a position, to pixels with the same rounding.
            var widthPx = System.Convert.ToInt32(System.Math.Round(width * dpi / 160));
            var heightPx = System.Convert.ToInt32(System.Math.Round(height * dpi / 160));

            return new Point(widthPx, heightPx);
        }
    }
}
