/*
 * Sends an HTTP POST to a fixed service endpoint and hands the response body text to a
 * caller-supplied callback, using the Begin/End asynchronous pattern of HttpWebRequest. GetService
 * picks the URL and body for the chosen ITEMSTYPE and calls POST. POST opens the request and hands
 * off to GetRequestStreamCallback, which writes Parameter as the body. That callback then starts
 * the response, which GetResponseCallback reads in full and passes to the callback. A WebException
 * or IOException in either stage makes the callback receive an empty string instead.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Share.Items
{
    public class GetItemsAsync
    {
        /// <summary>
        /// Base address that GetService puts in front of the service path; for ONAIR the result is
        /// localUrl followed by "/WebServices/OnairJsonService.aspx".
        /// </summary>
        public string localUrl = "http://sermonserver.example";

        /// <summary>
        /// Receives the full response text, or string.Empty when a WebException or IOException is
        /// caught.
        /// </summary>
        Action<string> action = null;

        /// <summary>
        /// Read only when the request stream becomes ready, so a change made after POST returns but
        /// before GetRequestStreamCallback runs changes the body that is sent.
        /// </summary>
        public string Parameter = string.Empty;

        /// <summary>
        /// Records the last URL that GetService built; the request path itself uses the argument
        /// passed to POST instead.
        /// </summary>
        public string Url = string.Empty;

        public GetItemsAsync(Action<string> action)
        {
            this.action = action;
        }


        public static GetItemsAsync Create(Action<string> action)
        {
            return new GetItemsAsync(action);
        }

        public void GetService(ITEMSTYPE method, params object[] parameters)
        {
            string url = string.Empty;

            switch (method)
            {
                case ITEMSTYPE.ONAIR:
                    url = string.Format("{0}/{1}", localUrl, "WebServices/OnairJsonService.aspx");
                    // ONAIR sends an empty body, so zero bytes are written to the request stream.
                    this.Parameter = "";
                    break;
                default:
                    break;
            }

            this.Url = url;

            POST(url);
        }

        /// <summary>
        /// Post Request
        /// </summary>
        /// <param name="url"></param>
        public void POST(string url)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.ContentType = "application/json";
            req.Method = "POST";
            // Returns at once; the request object travels to the callback through AsyncState.
            req.BeginGetRequestStream(new AsyncCallback(GetRequestStreamCallback), req);
        }

        private void GetRequestStreamCallback(IAsyncResult asynchronousResult)
        {
            HttpWebRequest request = (HttpWebRequest)asynchronousResult.AsyncState;

            try
            {
                // End the operation
                using (Stream postStream = request.EndGetRequestStream(asynchronousResult))
                {

                    // UTF-8 bytes of Parameter; an empty Parameter yields a zero-length array and
                    // an empty body.
                    byte[] byteArray = UTF8Encoding.UTF8.GetBytes(this.Parameter);
                    postStream.Write(byteArray, 0, byteArray.Length);

                    request.BeginGetResponse(new AsyncCallback(GetResponseCallback), request);
                }
            }
            catch (Exception e) when (e is WebException || e is IOException)
            {
                // 연결 실패: 빈 응답으로 알림
                action.Invoke(string.Empty);
            }
        }

        private void GetResponseCallback(IAsyncResult asynchronousResult)
        {
            HttpWebRequest request = (HttpWebRequest)asynchronousResult.AsyncState;

            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(asynchronousResult))
                {
                    // Read the response into a Stream object.
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        // Read the stream into a StreamReader
                        using (StreamReader streamReader = new StreamReader(responseStream))
                        {
                            // The whole body is buffered into one string before the callback sees
                            // any of it.
                            String responseString = streamReader.ReadToEnd();
                            action.Invoke(responseString);
                        }
                    }
                }
            }
            catch (Exception e) when (e is WebException || e is IOException)
            {
                // 오류 응답 또는 연결 끊김: 빈 응답으로 알림
                action.Invoke(string.Empty);
            }
        }
    }

    public enum ITEMSTYPE
    {
        ONAIR
    }
}
