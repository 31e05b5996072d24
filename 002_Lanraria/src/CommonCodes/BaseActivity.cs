/*
 * Shared base for the app's activities. It keeps self-references and an optional WebView in
 * properties used by subclasses and by BaseFragment, and it pauses, resumes and destroys that
 * WebView along with the activity. The back button follows a fixed priority: an open OPACITY
 * fragment is closed first, then the EDUREQUEST fragment either leaves its landscape fullscreen
 * view or is removed, and otherwise the app returns to MainTitleActivity. Subclasses override
 * SetActionBar, which OnCreate calls after the properties are set, and call SetBottomMenuBar once
 * their layout with the four bottom buttons is in place.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Lanraria.Activitys;
using Lanraria.Fragments;
using System;
using Android.Content.PM;
using Android.Views;
using Android.Graphics;
using System.Runtime;
using Android.Animation;
using Android.Widget;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Lanraria.CommonCodes
{
    public class BaseActivity : AppCompatActivity
    {
        public Context CommonContext { get; set; }
        public Activity CommonActivity { get; set; }
        public AppCompatActivity CommonAppCompat { get; set; }
        /// <summary>
        /// Stays null until BackPressClose is called.
        /// </summary>
        public BackPressCloseHandler CommonBackPressCloseHandler { get; set; }
        public WebView CommonWebView { get; set; }
        /// <summary>
        /// Must be set through SetCustomViewCallback before a back press in landscape while
        /// EDUREQUEST is shown, because that branch calls it and removes CommonFullscreenContainer
        /// from the decor view.
        /// </summary>
        public WebChromeClient.ICustomViewCallback CommonCustomViewCallback { get; set; }
        public FrameLayout CommonFullscreenContainer { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            CommonContext = this;
            CommonActivity = this;
            CommonAppCompat = this;
            SetActionBar();
        }

        public override void OnBackPressed()
        {
            // The fragments are looked up by the tags they were added with, and OPACITY is checked
            // before EDUREQUEST.
            Fragment opacityFrag = SupportFragmentManager.FindFragmentByTag("OPACITY");
            Fragment eduRequestFrag = SupportFragmentManager.FindFragmentByTag("EDUREQUEST");
            if (opacityFrag != null)
            {
                BackPressMenuClose(opacityFrag);
            }
            else if (eduRequestFrag != null && opacityFrag == null)
            {
                // In landscape this branch undoes the fullscreen window state, detaches the
                // fullscreen container, tells the WebChromeClient that its custom view is hidden
                // and returns to portrait. The fragment stays in place, so a later press in
                // portrait removes it.
                if (eduRequestFrag.Activity.RequestedOrientation == ScreenOrientation.Landscape)
                {
                    View view = eduRequestFrag.View;
                    Window window = eduRequestFrag.Activity.Window;
                    WindowManagerLayoutParams attrs = window.Attributes;

                    window.ClearFlags(WindowManagerFlags.Fullscreen);
                    if (view != null)
                        view.SystemUiVisibility = StatusBarVisibility.Visible;
                    // Replaces the flag set in the copied params with these four layout flags,
                    // then applies them to the window.
                    attrs.Flags = WindowManagerFlags.DrawsSystemBarBackgrounds | WindowManagerFlags.SplitTouch | WindowManagerFlags.LayoutInsetDecor | WindowManagerFlags.LayoutInScreen;
                    window.AddFlags(attrs.Flags);
                    window.Attributes = attrs;
                    // The status bar colour is only set on API 23 (M) and later.
                    if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.M)
                        window.SetStatusBarColor(Color.ParseColor("#BF3E42"));
                    FrameLayout decor = (FrameLayout)eduRequestFrag.Activity.Window.DecorView;
                    decor.RemoveView(CommonFullscreenContainer);
                    CommonFullscreenContainer = null;
                    view = null;
                    CommonCustomViewCallback.OnCustomViewHidden();
                    eduRequestFrag.Activity.RequestedOrientation = ScreenOrientation.Portrait;
                }
                else
                {
                    // Removes the fragment and pops the back stack through the "EDUREQUEST" entry
                    // inclusive, so entries above it go too, then rebuilds the action bar for the
                    // activity's own content.
                    LayoutNavigation.BaseRemoveFragment(this, eduRequestFrag);
                    SupportFragmentManager.PopBackStackImmediate("EDUREQUEST", AndroidX.Fragment.App.FragmentManager.PopBackStackInclusive);
                    SetActionBar();
                }
            }
            else
            {
                // With neither tag present, pops one back stack entry, starts MainTitleActivity in
                // a new task with a fade, and finishes this activity.
                SupportFragmentManager.PopBackStackImmediate();
                Intent i = new Intent(this, typeof(MainTitleActivity));
                i.SetFlags(ActivityFlags.ClearWhenTaskReset);
                i.AddFlags(ActivityFlags.NewTask);
                StartActivity(i);
                OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                Finish();
            }
        }

        protected override void OnPause()
        {
            base.OnPause();

            // PauseTimers pauses JavaScript timers for all WebViews in the process, so the
            // matching ResumeTimers in OnResume is needed for any of them to run again.
            if (CommonWebView != null)
            {
                CommonWebView.OnPause();
                CommonWebView.PauseTimers();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (CommonWebView != null)
            {
                CommonWebView.OnResume();
                CommonWebView.ResumeTimers();
            }
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            GC.Collect(GC.MaxGeneration);
        }
        protected override void OnDestroy()
        {
            // The WebView is destroyed after base teardown, and then this wrapper is disposed.
            base.OnDestroy();
            if (CommonWebView != null)
                CommonWebView.Destroy();
            Dispose();
        }

        public void SetCustomViewCallback(WebChromeClient.ICustomViewCallback callback)
        {
            CommonCustomViewCallback = callback;
        }
        public void SetFullScreenContainer(FrameLayout fContainer)
        {
            CommonFullscreenContainer = fContainer;
        }
        /// <summary>
        /// Requires CommonWebView to be set, since the page is reloaded after the action bar is
        /// rebuilt.
        /// </summary>
        public void ActionBarReSet()
        {
            SetActionBar();
            CommonWebView.Reload();
        }
        /// <summary>
        /// Lets a fragment rerun this activity's resume logic, which resumes the WebView and its
        /// timers, after the fragment has removed itself.
        /// </summary>
        public void ActiveOnResume()
        {
            OnResume();
        }

        /// <summary>
        /// Empty hook for subclasses. It is called from OnCreate, from ActionBarReSet and after
        /// EDUREQUEST is popped.
        /// </summary>
        public virtual void SetActionBar()
        {
        }

        public virtual void ActionBarShow()
        {
            SupportActionBar.Show();
        }

        /// <summary>
        /// Removes both the OPACITY and MENUFRAG fragments and pops both named entries inclusive,
        /// so the back stack no longer holds the menu.
        /// </summary>
        public virtual void BackPressMenuClose(Fragment opacityFrag)
        {
            if (opacityFrag != null)
            {
                LayoutNavigation.BaseRemoveFragment(this, opacityFrag);

                Fragment menuFrag = SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                LayoutNavigation.BaseRemoveFragment(this, menuFrag);
                SupportFragmentManager.PopBackStackImmediate("OPACITY", AndroidX.Fragment.App.FragmentManager.PopBackStackInclusive);
                SupportFragmentManager.PopBackStackImmediate("MENUFRAG", AndroidX.Fragment.App.FragmentManager.PopBackStackInclusive);
            }
        }

        public void BackPressClose()
        {
            CommonBackPressCloseHandler = new BackPressCloseHandler(this);
        }
        /// <summary>
        /// Looks the buttons up in the activity's current layout, so it must run after a layout
        /// containing them is set. Each call attaches another set of click handlers.
        /// </summary>
        public virtual void SetBottomMenuBar()
        {
            ImageButton backbotbtn = FindViewById<ImageButton>(Resource.Id.BackBotBtn);
            ImageButton homebotbtn = FindViewById<ImageButton>(Resource.Id.HomeBtn);
            ImageButton menubotbtn = FindViewById<ImageButton>(Resource.Id.MenuBotBtn);
            ImageButton topmovebotbtn = FindViewById<ImageButton>(Resource.Id.TopMoveBotBtn);

            // The back and home buttons do the same thing: start MainTitleActivity with a fade and
            // finish this activity.
            backbotbtn.Click += (q, w) =>
            {
                Intent i = new Intent(this, typeof(MainTitleActivity));
                StartActivity(i);
                OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                Finish();
            };
            homebotbtn.Click += (t, y) =>
            {
                Intent i = new Intent(this, typeof(MainTitleActivity));
                StartActivity(i);
                OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                Finish();
            };
            menubotbtn.Click += (s, e) =>
            {
                Fragment MenuFrag = SupportFragmentManager.FindFragmentByTag("MENUFRAG");

                // The menu is added only when none is showing, so repeated taps don't stack menus.
                // OPACITY goes in before MENUFRAG, and the menu receives "NEWS" as its page type.
                if (MenuFrag == null)
                {
                    LayoutNavigation.BaseFragmentMove<OpacityFragment>(this, "OPACITY");
                    Bundle menuargs = new Bundle();
                    menuargs.PutString("PAGETYPE", "NEWS");
                    LayoutNavigation.BaseFragmentMove<MenuFragment>(this, menuargs, "MENUFRAG");
                }
            };
            topmovebotbtn.Click += (e, r) =>
            {
                // Animates the WebView's scrollY from its current value to 0 over 500 ms; this
                // needs CommonWebView set.
                ObjectAnimator anim = ObjectAnimator.OfInt(this.CommonWebView, "scrollY", CommonWebView.ScrollY, 0);
                anim.SetDuration(500);
                anim.Start();
            };
        }
    }
}
