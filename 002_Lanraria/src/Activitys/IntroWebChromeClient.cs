/*
 * Hosts page-driven full-screen video and replaces the WebView's JavaScript alert dialogs with
 * native dialogs, for an activity that must also be a CommonCodes.BaseActivity. OnShowCustomView
 * wraps the video view in an IntroFullscreenHolder, attaches it over the activity's decor view,
 * registers the holder and its callback with the activity, and switches to landscape full screen.
 * OnHideCustomView undoes these steps in reverse, and both methods rely on mCustomView being
 * non-null only while a video is shown. OnJsAlert answers every alert through one dialog button,
 * and two fixed messages also move the user to MainTitleActivity.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;

namespace Lanraria.Activitys
{
    public class IntroWebChromeClient : WebChromeClient
    {
        /// <summary>
        /// Shared by every instance, it fills the parent in both dimensions and is used both for
        /// the video inside the holder and for the holder inside the decor view.
        /// </summary>
        static FrameLayout.LayoutParams COVER_SCREEN_PARAMS = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        private View mCustomView;
        private WebChromeClient.ICustomViewCallback mCustomViewCallback;
        /// <summary>
        /// Restored on hide, but OnShowCustomView sets it to Portrait instead of reading the
        /// activity's current orientation.
        /// </summary>
        private ScreenOrientation mOriginalOrientation;
        private FrameLayout mFullscreenContainer;

        /// <summary>
        /// OnShowCustomView casts this to CommonCodes.BaseActivity, so any other activity type
        /// throws InvalidCastException there.
        /// </summary>
        AppCompatActivity mActivity = null;

        public IntroWebChromeClient(AppCompatActivity activity)
        {
            mActivity = activity;
        }

        /// <summary>
        /// The dialog is created first and then configured, and the message text alone decides
        /// which of the three variants is shown.
        /// </summary>
        public override bool OnJsAlert(WebView view, string url, string message, JsResult result)
        {
            var builder = new Android.App.AlertDialog.Builder(mActivity);
            Android.App.AlertDialog dlg = builder.Create();

            if (message.Contains("기도요청이 접수되었습니다"))
            {
                dlg.SetTitle("완료");
                dlg.SetIcon(Android.Resource.Drawable.IcDialogInfo);
                dlg.SetMessage("기도요청이 접수되었습니다");
                // Because it cannot be cancelled, the button is the only way to close it, so
                // result.Confirm always runs and the page's alert call is released.
                dlg.SetCancelable(false);
                dlg.SetButton("확인", (sender, ev) =>
                {
                    result.Confirm();
                    mActivity.RunOnUiThread(delegate
                    {
                        Intent intent = new Intent(mActivity, typeof(MainTitleActivity));
                        mActivity.StartActivity(intent);
                        mActivity.OverridePendingTransition(Resource.Animation.push_left_in, Resource.Animation.push_left_out);
                        // Finishing the current activity means back navigation from
                        // MainTitleActivity does not return to this page.
                        mActivity.Finish();
                    });
                });
                dlg.Show();
            }
            else if (message.Contains("불편건의가 접수되었습니다"))
            {
                dlg.SetTitle("완료");
                dlg.SetIcon(Android.Resource.Drawable.IcDialogInfo);
                dlg.SetMessage("불편건의가 접수되었습니다");
                dlg.SetCancelable(false);
                dlg.SetButton("확인", (sender, ev) =>
                {
                    result.Confirm();
                    mActivity.RunOnUiThread(delegate
                    {
                        Intent intent = new Intent(mActivity, typeof(MainTitleActivity));
                        mActivity.StartActivity(intent);
                        mActivity.OverridePendingTransition(Resource.Animation.push_left_in, Resource.Animation.push_left_out);
                        mActivity.Finish();
                    });
                });
                dlg.Show();
            }
            else
            {
                dlg.SetTitle("경고");
                dlg.SetIcon(Android.Resource.Drawable.IcDialogAlert);
                dlg.SetMessage(message);
                dlg.SetCancelable(false);
                dlg.SetButton("확인", (sender, ev) =>
                {
                    result.Confirm();
                });
                dlg.Show();
            }
            // Returning true tells the WebView the alert is handled here, so it shows no dialog of
            // its own.
            return true;
        }

        public override void OnShowCustomView(View view, ICustomViewCallback callback)
        {
            if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.IceCreamSandwich)
            {
                // A second request while a video is already shown is declined at once, and the
                // base call is skipped by the return.
                if (mCustomView != null)
                {
                    callback.OnCustomViewHidden();
                    return;
                }
                mOriginalOrientation = ScreenOrientation.Portrait;

                FrameLayout decor = (FrameLayout)mActivity.Window.DecorView;

                // The holder paints black behind the video and absorbs stray touches, so nothing
                // under it reacts while the video covers the screen.
                mFullscreenContainer = new IntroFullscreenHolder(mActivity.ApplicationContext);
                mFullscreenContainer.AddView(view, COVER_SCREEN_PARAMS);

                ((CommonCodes.BaseActivity)mActivity).SetFullScreenContainer(mFullscreenContainer);

                // Added to the decor view rather than the content layout, it covers the whole
                // window.
                decor.AddView(mFullscreenContainer, COVER_SCREEN_PARAMS);

                mCustomView = view;
                // mCustomView is set before setFullscreen so the state is complete once
                // full-screen flags are applied.
                setFullscreen(true);
                mCustomViewCallback = callback;

                ((CommonCodes.BaseActivity)mActivity).SetCustomViewCallback(callback);
                mActivity.RequestedOrientation = ScreenOrientation.Landscape;
            }
            base.OnShowCustomView(view, callback);
        }

        public override void OnHideCustomView()
        {
            // Nothing to undo when no video is shown, so repeated hide calls are harmless.
            if (mCustomView == null)
            {
                return;
            }

            // Runs while mCustomView is still set so setFullscreen can restore that view's system
            // UI visibility before the reference is cleared.
            setFullscreen(false);
            FrameLayout decor = (FrameLayout)mActivity.Window.DecorView;
            decor.RemoveView(mFullscreenContainer);
            mFullscreenContainer = null;
            mCustomView = null;
            // Told after the holder is removed, so the WebView gets its video view back once it is
            // detached from this window.
            mCustomViewCallback.OnCustomViewHidden();
            mActivity.RequestedOrientation = mOriginalOrientation;
        }

        /// <summary>
        /// True only adds the Fullscreen flag; false clears it and resets the window flags to a
        /// fixed set for normal layout with a status bar.
        /// </summary>
        private void setFullscreen(bool enabled)
        {
            Window win = mActivity.Window;
            WindowManagerLayoutParams winParams = win.Attributes;
            if (enabled)
            {
                winParams.Flags |= WindowManagerFlags.Fullscreen;
                win.Attributes = winParams;
            }
            else
            {
                win.ClearFlags(WindowManagerFlags.Fullscreen);
                if (mCustomView != null)
                    mCustomView.SystemUiVisibility = StatusBarVisibility.Visible;
                // Assigning rather than OR-ing replaces every flag left in winParams, so any other
                // flag it held is dropped when leaving full screen.
                winParams.Flags = WindowManagerFlags.DrawsSystemBarBackgrounds | WindowManagerFlags.SplitTouch | WindowManagerFlags.LayoutInsetDecor | WindowManagerFlags.LayoutInScreen;
                win.AddFlags(winParams.Flags);
                win.Attributes = winParams;
                if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.M)
                    win.SetStatusBarColor(Color.ParseColor("#BF3E42"));
            }
        }
    }

    public class IntroFullscreenHolder : FrameLayout
    {
        public IntroFullscreenHolder(Context context) : base(context)
        {
            this.SetBackgroundColor(Color.Black);
        }

        /// <summary>
        /// Children receive touches first, so only touches they do not consume reach here, and
        /// returning true keeps them from falling through to views underneath.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent evt)
        {
            return true;
        }
    }
}
