/*
 * Shows the main menu page in a WebView and picks one of four layouts by the screen's physical
 * diagonal and its orientation. The page type from the "PAGETYPE" argument goes to
 * MenuWebViewClient. SetActionBar expects an "OPACITY" overlay fragment added before this one. It
 * makes a tap on that overlay remove both the overlay and the "MENUFRAG" menu and pop their
 * back-stack entries.
 */
using Android.OS;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Webkit;
using Android.Widget;
using Android.Views;

using System;

using Lanraria.Activitys;
using Lanraria.CommonCodes;

using AndroidX.Fragment.App;
using AndroidX.AppCompat.App;

using Orientation = Android.Content.Res.Orientation;

namespace Lanraria.Fragments
{
    public class MenuFragment : BaseFragment
    {
        /// <summary>
        /// strPAGETYPE comes from Arguments. The bundle field holds the savedInstanceState given to
        /// OnCreateView, not Arguments.
        /// </summary>
        private string strPAGETYPE;
        private LayoutInflater layoutInflater;
        private ViewGroup viewGroup;
        private Bundle bundle;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            DisplayMetrics metrics = Resources.DisplayMetrics;
            int widthPixels = ConvertPixelsToDp(metrics.WidthPixels);
            int heightPixels = ConvertPixelsToDp(metrics.HeightPixels);
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            DisplayMetrics metrics = Resources.DisplayMetrics;
            int widthPixels = ConvertPixelsToDp(metrics.WidthPixels);
            int heightPixels = ConvertPixelsToDp(metrics.HeightPixels);
        }

        /// <summary>
        /// Divides by the screen density and truncates toward zero. At density 3.0, both 1080 px
        /// and 1081 px give 360 dp.
        /// </summary>
        private int ConvertPixelsToDp(float pixelValue)
        {
            int dp = (int)((pixelValue) / Resources.DisplayMetrics.Density);
            return dp;
        }


        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            layoutInflater = inflater;
            viewGroup = container;
            this.bundle = savedInstanceState;

            Bundle bundle = Arguments;
            // Arguments must be set, or GetString is called on null.
            strPAGETYPE = bundle.GetString("PAGETYPE");
            View view = null;
            Orientation orientation = Resources.Configuration.Orientation;
            DisplayMetrics metrics = Resources.DisplayMetrics;
            int widthPixels = ConvertPixelsToDp(metrics.WidthPixels);
            int heightPixels = ConvertPixelsToDp(metrics.HeightPixels);
            // Pixels divided by dots per inch give the physical size. For example, 1080 x 2340 px
            // at 400 dpi gives 2.7 x 5.85 inches, a diagonal near 6.44, so the phone layouts are
            // used.
            float yInch = ((float)metrics.HeightPixels / metrics.Ydpi);
            float xInch = ((float)metrics.WidthPixels / metrics.Xdpi);
            double diagonalInch = Math.Sqrt((xInch * xInch) + (yInch * yInch));

            // A diagonal of 6.5 inches or more picks the phablet layouts.
            if (diagonalInch >= 6.5)  //폰패블릿의 해상도 일때
            {
                // Only Portrait and Landscape pick a layout. Any other orientation value leaves
                // view null.
                if (orientation == Orientation.Portrait)
                    view = inflater.Inflate(Resource.Layout.mainmenu_phablet, container, false);
                else if (orientation == Orientation.Landscape)
                    view = inflater.Inflate(Resource.Layout.mainmenulandscape_phablet, container, false);
            }
            else   //그 아래 해상도 일때
            {
                if (orientation == Orientation.Portrait)
                    view = inflater.Inflate(Resource.Layout.mainmenu_phone, container, false);
                else if (orientation == Orientation.Landscape)
                    view = inflater.Inflate(Resource.Layout.mainmenulandscape_phone, container, false);
            }

            WebView webView = view.FindViewById<WebView>(Resource.Id.webView);
            CommonWebView = webView;

            webView.HorizontalScrollBarEnabled = false;
            webView.SetFitsSystemWindows(false);
            webView.Settings.CacheMode = CacheModes.CacheElseNetwork;
            webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                webView.SetLayerType(LayerType.Hardware, null);
            }
            else
            {
                webView.SetLayerType(LayerType.Software, null);
            }
            webView.Settings.JavaScriptEnabled = true;
            // The menu page uses a wide viewport scaled to fit, with narrow-column text layout.
            webView.Settings.UseWideViewPort = true;
            webView.Settings.LoadWithOverviewMode = true;
            webView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.NarrowColumns);

            // The client gets this fragment, the host activity and the page type read from
            // Arguments.
            webView.SetWebViewClient(new MenuWebViewClient(this, CommonAppcompat, strPAGETYPE));
            webView.SetWebChromeClient(new WebChromeClient());

            webView.LoadUrl(this.Resources.GetString(Resource.String.serverHost) +"/MainMenu.aspx");
            return view;
        }

        public override void SetActionBar()
        {
            // Does nothing when no "OPACITY" fragment is present.
            Fragment opacityFrag = CommonAppcompat.SupportFragmentManager.FindFragmentByTag("OPACITY");
            if (opacityFrag != null)
            {
                View v = opacityFrag.View;
                v.Click += delegate (object s, EventArgs e)
                {
                    // The removals run on the UI thread. Each fragment is looked up again by tag
                    // when tapped, not captured, so the current instances are removed.
                    CommonAppcompat.RunOnUiThread(delegate ()
                    {
                        var opaFrag = CommonAppcompat.SupportFragmentManager.FindFragmentByTag("OPACITY");
                        LayoutNavigation.BaseRemoveAniRightAndLeftFragment(CommonAppcompat, opaFrag);

                        Fragment menuFrag = CommonAppcompat.SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                        LayoutNavigation.BaseRemoveAniRightAndLeftFragment(CommonAppcompat, menuFrag);

                        // After the animated removals, the back stack is popped down to and
                        // including the "OPACITY" entry, then the "MENUFRAG" entry.
                        CommonAppcompat.SupportFragmentManager.PopBackStackImmediate("OPACITY", FragmentManager.PopBackStackInclusive);
                        CommonAppcompat.SupportFragmentManager.PopBackStackImmediate("MENUFRAG", FragmentManager.PopBackStackInclusive);
                    });
                };
            }
        }
    }
}
