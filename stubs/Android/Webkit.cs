// Stand-in for the Android device API (Android.Webkit): only what the Lanraria app calls.
// A WebView fetches and shows no page: it keeps the URL it was loaded from (logged as "[web] load URL"), tells its clients
// that the page started and finished, and lets the page navigate (a link tapped) or call alert/confirm/full-screen video.
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : ViewGroup
    {
        WebViewClient client = new WebViewClient();
        WebChromeClient chrome;
        bool destroyed;
        internal string Url;

        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new DeviceWebSettings();

        public void LoadUrl(string url)
        {
            Url = url;
            Context.Device.Write("web", "load " + url);
            // Both page callbacks run together on a later posted action. They are dropped if the
            // view was destroyed or another URL was loaded in the meantime. Android reports them
            // as the page actually loads.
            Context.Device.Post(() =>
            {
                if (destroyed || Url != url)
                    return;
                client.OnPageStarted(this, url, null);
                client.OnPageFinished(this, url);
            });
        }

        public void Reload()
        {
            LoadUrl(Url);
        }

        public void SetWebViewClient(WebViewClient client)
        {
            this.client = client;
        }

        public void SetWebChromeClient(WebChromeClient client)
        {
            chrome = client;
        }

        /// <summary>
        /// The script is only logged and resultCallback is never called, while Android runs the
        /// script and passes its result to the callback.
        /// </summary>
        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            Context.Device.Write("js", script);
        }

        public void OnPause()
        {
        }

        public void OnResume()
        {
        }

        public void PauseTimers()
        {
        }

        public void ResumeTimers()
        {
        }

        public void Destroy()
        {
            destroyed = true;
        }

        /// <summary>The page navigates to a URL (a link tapped): the client may take it, else the page loads.</summary>
        internal void Navigate(string url)
        {
            if (!client.ShouldOverrideUrlLoading(this, new WebResourceRequest(url)))
                LoadUrl(url);
        }

        internal void JsAlert(string message)
        {
            if (chrome == null || !chrome.OnJsAlert(this, Url, message, new JsResult(Context.Device)))
                Context.Device.Write("page", "alert " + message);
        }

        internal void JsConfirm(string message)
        {
            if (chrome == null || !chrome.OnJsConfirm(this, Url, message, new JsResult(Context.Device)))
                Context.Device.Write("page", "confirm " + message);
        }

        internal void ShowVideo()
        {
            Context.Device.Write("video", "full screen");
            // A new empty View is passed, not a view that plays the video, as Android would pass.
            chrome?.OnShowCustomView(new View(Context), new CustomViewCallback(Context.Device));
        }

        internal override string Describe()
        {
            return "url=" + Url + (ScrollY != 0 ? " scrollY=" + ScrollY : "");
        }

        class CustomViewCallback : Java.Lang.Object, WebChromeClient.ICustomViewCallback
        {
            readonly Phone.Device device;

            internal CustomViewCallback(Phone.Device device)
            {
                this.device = device;
            }

            public void OnCustomViewHidden()
            {
                device.Write("video", "hidden");
            }
        }
    }

    public abstract class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool LightTouchEnabled { get; set; }
        public bool AllowContentAccess { get; set; }
        public bool AllowFileAccess { get; set; }
        public bool AllowFileAccessFromFileURLs { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
        public CacheModes CacheMode { get; set; }

        public void SetRenderPriority(RenderPriority priority)
        {
        }

        public void SetPluginState(PluginState state)
        {
        }

        public void SetSupportMultipleWindows(bool support)
        {
        }

        public void SetAppCacheEnabled(bool flag)
        {
        }

        public void SetLayoutAlgorithm(LayoutAlgorithm l)
        {
        }

        public void SetSupportZoom(bool support)
        {
        }

        public enum RenderPriority
        {
            Normal,
            High,
            Low
        }

        public enum PluginState
        {
            On,
            OnDemand,
            Off
        }

        public enum LayoutAlgorithm
        {
            Normal,
            SingleColumn,
            NarrowColumns,
            TextAutosizing
        }
    }

    internal class DeviceWebSettings : WebSettings
    {
    }

    public enum CacheModes
    {
        Default = -1,
        CacheElseNetwork = 1,
        NoCache = 2
    }

    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
    }

    internal class WebResourceRequest : IWebResourceRequest
    {
        internal WebResourceRequest(string url)
        {
            Url = Android.Net.Uri.Parse(url);
        }

        public Android.Net.Uri Url { get; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient()
        {
        }

        [Obsolete("deprecated in API level 24")]
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            return false;
        }

        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
#pragma warning disable CS0618
            return ShouldOverrideUrlLoading(view, request.Url.ToString());
#pragma warning restore CS0618
        }

        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public WebChromeClient()
        {
        }

        public virtual bool OnJsAlert(WebView view, string url, string message, JsResult result)
        {
            return false;
        }

        public virtual bool OnJsConfirm(WebView view, string url, string message, JsResult result)
        {
            return false;
        }

        public virtual void OnShowCustomView(View view, ICustomViewCallback callback)
        {
        }

        public virtual void OnHideCustomView()
        {
        }

        public interface ICustomViewCallback
        {
            void OnCustomViewHidden();
        }
    }

    /// <summary>The page's answer to its alert or confirm.</summary>
    public class JsResult
    {
        readonly Phone.Device device;

        internal JsResult(Phone.Device device)
        {
            this.device = device;
        }

        public void Confirm()
        {
            device.Write("page", "result confirm");
        }

        public void Cancel()
        {
            device.Write("page", "result cancel");
        }
    }

    public interface IValueCallback
    {
    }
}
