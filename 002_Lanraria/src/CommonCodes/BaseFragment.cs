/*
 * Base for the app's fragments, mirroring BaseActivity. OnCreate keeps the host as
 * AppCompatActivity and Context, and the WebView, if set, is paused, resumed and destroyed with
 * the fragment. SetActionBar(title) and SetBottomMenuBar wire a custom action bar and the bottom
 * buttons. Their back and home handlers remove this fragment, clear the back stack and then call
 * the host's SetActionBar and ActiveOnResume, so the host must be a BaseActivity. Subclasses set
 * CommonView and CommonWebView before calling SetBottomMenuBar.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Lanraria.Activitys;
using Lanraria.Fragments;
using System;
using Android.Animation;

namespace Lanraria.CommonCodes
{
    public class BaseFragment : Fragment
    {
        public string UrlPath;
        public string viewTYPE;
        public AppCompatActivity CommonAppcompat;
        public Context CommonContext;
        public WebView CommonWebView;
        /// <summary>
        /// The fragment's root view, whose bottom buttons SetBottomMenuBar looks up; it must be
        /// assigned before that call.
        /// </summary>
        public View CommonView;
        public BaseFragment()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The cast throws if the host is not an AppCompatActivity. SetActionBar runs after
            // both fields are set, but before onCreateView, so CommonView is not yet available to
            // overrides here.
            CommonAppcompat = (AppCompatActivity)this.Activity;
            CommonContext = this.Activity;
            SetActionBar();
        }
        public override void OnPause()
        {
            base.OnPause();

            if (CommonWebView != null)
            {
                CommonWebView.OnPause();
                CommonWebView.PauseTimers();
            }
        }

        public override void OnResume()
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

        public override void OnDestroy()
        {
            base.OnDestroy();

            if (CommonWebView != null)
            {
                // The WebView is destroyed after base teardown, and then this wrapper is disposed.
                CommonWebView.Destroy();
            }
            Dispose(true);
        }

        public void ActionBarReSet()
        {
            SetActionBar();
            CommonWebView.Reload();
        }

        public virtual void SetActionBar()
        {

        }

        /// <summary>
        /// Puts the custom ActionBar layout, without elevation, on the host's action bar, sets its
        /// title and wires the back and search buttons found through the activity.
        /// </summary>
        public void SetActionBar(string title)
        {
            CommonAppcompat.SupportActionBar.SetDisplayShowCustomEnabled(true);
            CommonAppcompat.SupportActionBar.SetCustomView(Resource.Layout.ActionBar);
            CommonAppcompat.SupportActionBar.Elevation = 0;
            ImageButton actionbar_backbtn = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.ActionBarBackBtn);
            ImageButton actionbar_searchbtn = CommonAppcompat.FindViewById<ImageButton>(Resource.Id.ActionBarSearchBtn);
            TextView actionbar_title = CommonAppcompat.FindViewById<TextView>(Resource.Id.ActionBarTitle);
            actionbar_title.Text = title;
            actionbar_backbtn.Click += (q, w) =>
            {
                LayoutNavigation.BaseRemoveFragment(CommonAppcompat, this);
                // A null name with the inclusive flag pops the whole back stack. The host then
                // rebuilds its action bar and resumes its WebView; the as-casts yield null if the
                // host is not a BaseActivity.
                CommonAppcompat.SupportFragmentManager.PopBackStackImmediate(null, AndroidX.Fragment.App.FragmentManager.PopBackStackInclusive);
                (CommonAppcompat as BaseActivity).SetActionBar();
                (CommonAppcompat as BaseActivity).ActiveOnResume();
            };
            actionbar_searchbtn.Click += (e, r) =>
            {
                // Search opens TotalSermonSearchActivity with a fade and finishes the host.
                Intent i = new Intent(CommonAppcompat, typeof(TotalSermonSearchActivity));
                CommonAppcompat.StartActivity(i);
                CommonAppcompat.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                CommonAppcompat.Finish();
            };
        }

        public virtual void ActionBarShow()
        {
            CommonAppcompat.SupportActionBar.Show();
        }

        public virtual void SetBottomMenuBar()
        {

            // Requires CommonView; each call attaches another set of click handlers.
            ImageButton backbotbtn = CommonView.FindViewById<ImageButton>(Resource.Id.BackBotBtn);
            ImageButton homebotbtn = CommonView.FindViewById<ImageButton>(Resource.Id.HomeBtn);
            ImageButton menubotbtn = CommonView.FindViewById<ImageButton>(Resource.Id.MenuBotBtn);
            ImageButton topmovebotbtn = CommonView.FindViewById<ImageButton>(Resource.Id.TopMoveBotBtn);
            backbotbtn.Click += (q, w) =>
            {
                Intent i = new Intent(CommonAppcompat, typeof(MainTitleActivity));
                CommonAppcompat.StartActivity(i);
                CommonAppcompat.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                CommonAppcompat.Finish();
            };
            homebotbtn.Click += (e, r) =>
            {
                // Home behaves like the action bar back button: it clears the back stack and
                // returns to the host's own content.
                LayoutNavigation.BaseRemoveFragment(CommonAppcompat, this);
                this.Activity.SupportFragmentManager.PopBackStackImmediate(null, AndroidX.Fragment.App.FragmentManager.PopBackStackInclusive);
                (CommonAppcompat as BaseActivity).SetActionBar();
                (CommonAppcompat as BaseActivity).ActiveOnResume();
            };
            menubotbtn.Click += (a, s) =>
            {
                // The lookup and both additions run on the UI thread. OPACITY goes in before
                // MENUFRAG, and only when no menu is showing.
                this.Activity.RunOnUiThread(() =>
                {
                    Fragment MenuFrag = FragmentManager.FindFragmentByTag("MENUFRAG");
                    if (MenuFrag == null)
                    {
                        LayoutNavigation.BaseFragmentMove<OpacityFragment>(CommonAppcompat, "OPACITY");
                        Bundle menuargs = new Bundle();
                        menuargs.PutString("PAGETYPE", "NEWS");
                        LayoutNavigation.BaseFragmentMove<MenuFragment>(CommonAppcompat, menuargs, "MENUFRAG");
                    }
                });
            };
            topmovebotbtn.Click += (d, f) =>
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
