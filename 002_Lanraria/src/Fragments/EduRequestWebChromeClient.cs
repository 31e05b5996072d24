/*
 * Shows the JavaScript alerts of a web page as native dialogs that can't be dismissed without
 * pressing the button. If the alert text holds the education-request received or cancelled
 * message, the dialog is titled as done, and its button confirms the script, removes the fragment,
 * clears the whole back stack and restores the EduRequestActivity action bar. Any other alert is
 * shown as a warning whose button only confirms the script.
 */
using Android.Content;
using Android.Webkit;
using Android.App;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;

using Lanraria.Activitys;
using Lanraria.CommonCodes;

using System;

using AlertDialog = Android.App.AlertDialog;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Lanraria.Fragments
{
    public class EduRequestWebChromeClient : WebChromeClient
    {
        private Fragment fragment = null;
        private AppCompatActivity appCompat = null;

        public EduRequestWebChromeClient(Fragment fragment, AppCompatActivity appCompatActivity)
        {
            this.fragment = fragment;
            appCompat = appCompatActivity;
        }

        /// <summary>
        /// Returning true tells the WebView the alert is handled here. The page's script stays
        /// paused until result.Confirm is called, so each button confirms it first.
        /// </summary>
        public override bool OnJsAlert(WebView view, string url, string message, JsResult result)
        {
            AlertDialog.Builder b = new AlertDialog.Builder(appCompat);
            AlertDialog alert = b.Create();

            if (message.Contains("교육신청 접수 되었습니다.") || message.Contains("취소 되었습니다."))
            {
                alert.SetTitle("완료");
                alert.SetIcon(Android.Resource.Drawable.IcDialogInfo);

                alert.SetMessage(message);

                // With no cancel path, closing the dialog always goes through a button, and so
                // through result.Confirm.
                alert.SetCancelable(false);
                alert.SetButton("확인", (sender, ev) =>
                {
                    result.Confirm();
                    LayoutNavigation.BaseRemoveFragment(appCompat, fragment);
                    // A null name with the Inclusive flag pops every entry on the back stack, so
                    // nothing is left above the activity's own content.
                    appCompat.SupportFragmentManager.PopBackStackImmediate(null, (int)PopBackStackFlags.Inclusive);
                    ((EduRequestActivity)appCompat).actionbarSet();
                });
            }
            else
            {
                alert.SetTitle("경고");
                alert.SetIcon(Android.Resource.Drawable.IcDialogAlert);

                alert.SetMessage(message);

                alert.SetCancelable(false);
                alert.SetButton("확인", (sender, ev) =>
                {
                    result.Confirm();
                });
            }

            alert.Show();

            return true;
        }

        private static FrameLayout.LayoutParams COVER_SCREEN_PARAMS = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
    }
}
