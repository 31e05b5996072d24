/*
 * Shows sermons as a tabbed list, where a ViewPager is fed by SermonAdapter and bound to a
 * PagerSlidingTabStrip. The "type" extra picks the starting tab, and the "category" extra is
 * passed into every page fragment. Back presses close fragments by tag in a fixed priority: first
 * the menu overlay ("OPACITY"/"MENUFRAG"), then the sermon view, then the series list. Only when
 * none of those exist does it return to MainTitleActivity. The action bar switches between the
 * series layout and the main layout as those fragments open and close, and fragment OnResume is
 * called by hand after pops, on window focus, and whenever the pager's primary page changes.
 */
using System;
using AndroidX.AppCompat.App;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using AndroidX.ViewPager.Widget;
using AndroidX.Fragment.App;
using Android.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Webkit;
using Android.Net;
using Android.Runtime;
using com.refractored;
using static Android.Views.ViewGroup;
using Java.Lang;
using Android.Content;
using System.Collections.Generic;
using static AndroidX.ViewPager.Widget.ViewPager;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Lanraria.CommonCodes;
using Lanraria.Fragments;
using AndroidX.Core.Content;
using Xamarin.Essentials;
using static Android.Provider.Settings;
using Uri = Android.Net.Uri;
using Android.Graphics.Pdf;
using AndroidX.Core.App;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentManager = AndroidX.Fragment.App.FragmentManager;

namespace Lanraria.Activitys
{
    /// <summary>
    /// Orientation and screen-size changes are declared as handled, so rotating into landscape for
    /// fullscreen playback does not recreate the activity and lose its fragment stack.
    /// </summary>
    [Activity(Label = "Demo App", Theme = "@style/MyTheme.Base", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class TotalSermonListActivity : BaseActivity
    {
        SermonAdapter adapter;
        PagerSlidingTabStrip tabs;
        ViewPager pager;
        IOnPageChangeListener pagerChanged;
        RelativeLayout SLrl;
        ProgressBar SLProgress;
        /// <summary>
        /// Set once in OnCreate from the pager's current item after the starting tab is applied;
        /// nothing else in this class updates it.
        /// </summary>
        public int pagerIndex;
        /// <summary>
        /// Installs the series action bar layout. Its back button removes the fragment tagged
        /// "SERIESSERMONLIST", pops the top back stack entry and reinstalls the main bar. Its
        /// search button replaces this activity with TotalSermonSearchActivity.
        /// </summary>
        public void SeriesactionBarSet()
        {
            SupportActionBar.SetDisplayShowCustomEnabled(true);
            SupportActionBar.SetCustomView(Resource.Layout.MainActionBar_Sermon);
            SupportActionBar.Elevation = 0;

            var backbutton = FindViewById<ImageButton>(Resource.Id.Backbutton);
            var optionbutton = FindViewById<ImageButton>(Resource.Id.Searchbutton);

            backbutton.Click += delegate
            {
                Fragment SeriesList = SupportFragmentManager.FindFragmentByTag("SERIESSERMONLIST");
                LayoutNavigation.BaseRemoveFragment(this, SeriesList);
                SupportFragmentManager.PopBackStackImmediate();
                // The series layout replaced the custom view, so the main bar and its handlers
                // must be set up again after the pop.
                actionbarSet();
            };

            optionbutton.Click += delegate 
            {
                var newIntent = new Intent(this, typeof(TotalSermonSearchActivity));
                StartActivity(newIntent);
                OverridePendingTransition(Resource.Animation.hold, Resource.Animation.anim_in);
                // Finishing here means the search screen replaces this activity instead of
                // stacking on top of it.
                Finish();
            };
        }
        /// <summary>
        /// Public entry point that simply runs the overridden SetActionBar below.
        /// </summary>
        public void actionbarSet()
        {
            SetActionBar();
        }
        public void actionBarShow()
        {
            SupportActionBar.Show();
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.TotalSermonListActivityLayout);
            // The category extra goes unchanged to every page; GetStringExtra gives null when the
            // extra is absent.
            adapter = new SermonAdapter(SupportFragmentManager, Intent.GetStringExtra("category"));
            pager = FindViewById<ViewPager>(Resource.Id.SermonPager);
            tabs = FindViewById<PagerSlidingTabStrip>(Resource.Id.SermonTabs);
            pager.Adapter = adapter;
            tabs.ShouldExpand = false;
            // Chooses the opening tab: a missing extra gives 0 (the first tab), and for example
            // type 2 opens the third tab.
            int type = Intent.GetIntExtra("type",0);
            pager.SetCurrentItem(type,true);
            pagerIndex = pager.CurrentItem;
            // The strip is bound only after the adapter is attached and the starting page is set,
            // so it reads a fully configured pager.
            tabs.SetViewPager(pager);
            tabs.TabTextSize = 60;
            tabs.SetPadding(20, 0, 20, 0);
            tabs.SetBackgroundColor(Color.Argb(255, 255, 255, 255));
            tabs.SetTabTextColor(Color.Argb(255, 119, 119, 119));
            tabs.UnderlineColor = Color.Argb(255, 242, 242, 242);
            tabs.UnderlineHeight = 5;
            tabs.IndicatorColor = Color.Argb(255, 181, 42, 54);
            tabs.IndicatorHeight = 20;
            tabs.TabTextColorSelected = ColorStateList.ValueOf(Color.Argb(255, 181, 42, 54));
            // On pre-Lollipop devices these smaller values overwrite the sizes set just above, so
            // this block must stay after them.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
            {
                tabs.TabTextSize = 25;
                tabs.UnderlineHeight = 3;
                tabs.IndicatorHeight = 10;
            }
            SLrl = FindViewById<RelativeLayout>(Resource.Id.SermonListprogressBarLayout);
            var slprogress = FindViewById<ProgressBar>(Resource.Id.SermonListprogressBar);
            slprogress.Activated = true;
            slprogress.Clickable = true;
            // Below Android M the loading overlay is hidden at once. SLProgress is still
            // unassigned at this point on first creation, so progressOFF only hides the SLrl
            // layout here.
            if (Build.VERSION.SdkInt < BuildVersionCodes.M)
            {
                progressOFF();
            }        
            SLProgress = slprogress;
            BackPressClose();
        }
        /// <summary>
        /// Public wrapper that runs this activity's OnResume directly.
        /// </summary>
        public void activityOnResume()
        {
            OnResume();
        }
        /// <summary>
        /// Null-checked so it can be called before OnCreate has assigned the fields, or called
        /// repeatedly without effect.
        /// </summary>
        public void progressOFF()
        {
            if(SLProgress!=null)
            {
                if (SLProgress.Visibility == ViewStates.Visible)
                {
                    SLProgress.Visibility = ViewStates.Gone;
                }
            }
            if(SLrl!=null)
                SLrl.Visibility = ViewStates.Gone;
        }
        /// <summary>
        /// Decides what one back press closes, checking in this order: the menu overlay, then the
        /// sermon view, then the series list, and finally leaving the activity.
        /// </summary>
        public override void OnBackPressed()
        {
            Fragment sermonViewFragment = SupportFragmentManager.FindFragmentByTag("SERMONVIEW");
            Fragment seriesFragment = SupportFragmentManager.FindFragmentByTag("SERIESSERMONLIST");
            Fragment opacity = SupportFragmentManager.FindFragmentByTag("OPACITY");

            // The menu overlay is open: both the overlay and the menu fragment are removed, and
            // their back stack entries are popped by name, inclusive of the named entries.
            if(opacity != null)
            {
                LayoutNavigation.BaseRemoveFragment(this, opacity);
                Fragment menu = SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                LayoutNavigation.BaseRemoveFragment(this, menu);
                SupportFragmentManager.PopBackStackImmediate("OPACITY", (int)PopBackStackFlags.Inclusive);
                SupportFragmentManager.PopBackStackImmediate("MENUFRAG", (int)PopBackStackFlags.Inclusive);
            }             
            //영상출력상태
            else if (sermonViewFragment != null && opacity == null)
            {
                // While the sermon view is in landscape, back only leaves fullscreen and keeps the
                // view open. It clears the Fullscreen flag, shows system UI, recolours the status
                // bar on M+, detaches the shared fullscreen container and returns to portrait.
                if (sermonViewFragment.Activity.RequestedOrientation == ScreenOrientation.Landscape)
                {
                    View fragview = sermonViewFragment.View;
                    var orientation = ScreenOrientation.Portrait;
                    var currentwindow = sermonViewFragment.Activity.Window;
                    WindowManagerLayoutParams attr = currentwindow.Attributes;
                    currentwindow.ClearFlags(WindowManagerFlags.Fullscreen);

                    if (fragview != null) fragview.SystemUiVisibility = StatusBarVisibility.Visible;

                    // The attribute flags are replaced with exactly these three, rather than
                    // combined with what was there, before being added and written back to the
                    // window.
                    attr.Flags = WindowManagerFlags.DrawsSystemBarBackgrounds | WindowManagerFlags.SplitTouch | WindowManagerFlags.LayoutInsetDecor;
                    currentwindow.AddFlags(attr.Flags);
                    currentwindow.Attributes = attr;

                    if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                        currentwindow.SetStatusBarColor(Color.ParseColor("#BF3E42"));

                    FrameLayout frame = (FrameLayout)sermonViewFragment.Activity.Window.DecorView;
                    frame.RemoveView(CommonFullscreenContainer);
                    // The shared container field is cleared after removal so it no longer refers
                    // to the detached view.
                    CommonFullscreenContainer = null;
                    fragview = null;
                    // Tells the WebChromeClient custom-view callback that the fullscreen view has
                    // been dismissed.
                    CommonCustomViewCallback.OnCustomViewHidden();

                    // Orientation is reset last, after the window and view hierarchy are back to
                    // normal.
                    sermonViewFragment.Activity.RequestedOrientation = orientation;
                }
                else
                {
                    // In portrait, the sermon view is closed. If a series list lies beneath it,
                    // the series bar is restored and only that fragment is resumed; otherwise
                    // every remaining fragment is resumed and the main bar returns.
                    LayoutNavigation.BaseRemoveFragment(this, sermonViewFragment);
                    SupportFragmentManager.PopBackStackImmediate("SERMONVIEW", (int)PopBackStackFlags.Inclusive);
                    if (seriesFragment != null)
                    {
                        SeriesactionBarSet();
                        seriesFragment.OnResume();
                    }
                    else 
                    {
                        // SupportFragmentManager.Fragments is checked for null before it is
                        // iterated.
                        IList<Fragment> fraglist = SupportFragmentManager.Fragments;
                        if (fraglist != null)
                        {
                            foreach (Fragment frags in fraglist)
                            {
                                frags.OnResume();
                            }
                        }

                        actionbarSet();
                    }
                }
            }
            //시리즈 출력
            else if (seriesFragment != null && opacity == null)
            {
                // Same landscape exit as for the sermon view, applied when the series list is the
                // topmost open fragment.
                if (seriesFragment.Activity.RequestedOrientation == ScreenOrientation.Landscape)
                {
                    View fragview = seriesFragment.View;
                    var orientation = ScreenOrientation.Portrait;
                    var currentwindow = seriesFragment.Activity.Window;
                    WindowManagerLayoutParams attr = currentwindow.Attributes;
                    currentwindow.ClearFlags(WindowManagerFlags.Fullscreen);

                    if (fragview != null) fragview.SystemUiVisibility = StatusBarVisibility.Visible;

                    attr.Flags = WindowManagerFlags.DrawsSystemBarBackgrounds | WindowManagerFlags.SplitTouch | WindowManagerFlags.LayoutInsetDecor;
                    currentwindow.AddFlags(attr.Flags);
                    currentwindow.Attributes = attr;

                    if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                        currentwindow.SetStatusBarColor(Color.ParseColor("#BF3E42"));

                    FrameLayout frame = (FrameLayout)seriesFragment.Activity.Window.DecorView;
                    frame.RemoveView(CommonFullscreenContainer);
                    CommonFullscreenContainer = null;
                    fragview = null;
                    CommonCustomViewCallback.OnCustomViewHidden();

                    seriesFragment.Activity.RequestedOrientation = orientation;
                }
                else
                {
                    // Closes the series list, resumes whatever fragments remain and puts back the
                    // main action bar.
                    LayoutNavigation.BaseRemoveFragment(this, seriesFragment);
                    SupportFragmentManager.PopBackStackImmediate("SERIESSERMONLIST", (int)PopBackStackFlags.Inclusive);
                    IList<Fragment> fraglist = SupportFragmentManager.Fragments;
                    if (fraglist != null)
                    {
                        foreach (Fragment frags in fraglist)
                        {
                            frags.OnResume();
                        }
                    }
                    actionbarSet();
                }
            }
            else
            {
                // Nothing is open, so the app goes back to MainTitleActivity as a new task without
                // animation, and this activity finishes.
                SupportFragmentManager.PopBackStackImmediate();
                Intent newIntent = new Intent(this, typeof(MainTitleActivity));
                newIntent.SetFlags(ActivityFlags.NoAnimation);
                newIntent.AddFlags(ActivityFlags.NewTask);
                StartActivity(newIntent);
                OverridePendingTransition(Resource.Animation.hold, Resource.Animation.anim_in);
                Finish();
            }
        }
        /// <summary>
        /// Expects a '^'-separated string: part 2 becomes the share subject, part 1 the shared
        /// text, and part 0 is ignored. For example, "a^b^c" shares text "b" with subject "c". A
        /// string with fewer than three parts throws IndexOutOfRangeException.
        /// </summary>
        public async void ShareLink(string url)
        {
            var intent = new Intent(Intent.ActionSend);
            intent.SetType("text/plain");
            var getstr = url.Split('^');
            intent.PutExtra(Intent.ExtraSubject, getstr[2]);
            intent.PutExtra(Intent.ExtraText, getstr[1]);
            var intentChooser = Intent.CreateChooser(intent, "공유");
            this.StartActivityForResult(intentChooser, 0);
        }
        /// <summary>
        /// When the window regains focus, for example after the share chooser closes, the activity
        /// and its fragments get OnResume again. The series fragment is also in the fragment list,
        /// so it receives OnResume twice.
        /// </summary>
        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);
            if (hasFocus)
            {
                OnResume();
                Fragment seriesFragment = SupportFragmentManager.FindFragmentByTag("SERIESSERMONLIST");
                if (seriesFragment != null)
                    seriesFragment.OnResume();
                IList<Fragment> fraglist = SupportFragmentManager.Fragments;
                if (fraglist != null)
                {
                    foreach (Fragment frags in fraglist)
                    {
                        frags.OnResume();
                    }
                }
            }
        }
        /// <summary>
        /// Sets up the main action bar and hides its sermon search button. The menu button opens
        /// the overlay and the menu only when no "MENUFRAG" exists yet, so repeated taps do not
        /// stack duplicates. The search button replaces this activity with the search screen.
        /// </summary>
        public override void SetActionBar()
        {
            SupportActionBar.SetDisplayShowCustomEnabled(true);
            SupportActionBar.SetCustomView(Resource.Layout.MainActionBar);
            SupportActionBar.Elevation = 0;

            var menubutton = FindViewById<ImageButton>(Resource.Id.Menubutton);
            var sermonsearchbutton = FindViewById<ImageButton>(Resource.Id.Sermonsearchbutton);
            var optionbutton = FindViewById<ImageButton>(Resource.Id.Searchbutton);
            sermonsearchbutton.Visibility = ViewStates.Gone;
            menubutton.Click += delegate
            {
                RunOnUiThread(() => 
                {
                    Fragment menu = SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                    if (menu == null)
                    {
                        var bundleopa = new Bundle();
                        bundleopa.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<OpacityFragment>(this,bundleopa, "OPACITY");
                        var bundle = new Bundle();
                        bundle.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<MenuFragment>(this,bundle, "MENUFRAG");
                    }
                });

            };
            optionbutton.Click += delegate
            {
                RunOnUiThread(() => 
                {
                    var newIntent = new Intent(this, typeof(TotalSermonSearchActivity));
                    StartActivity(newIntent);
                    OverridePendingTransition(Resource.Animation.hold, Resource.Animation.anim_in);
                    Finish();
                });
            };
        }
    }
    /// <summary>
    /// Supplies the pager's pages. Each page is a TotalSermonListFragment built from its position,
    /// its tab title and the category passed in from the activity.
    /// </summary>
    public class SermonAdapter : FragmentPagerAdapter
    {
        private string tabTitle;
        /// <summary>
        /// Count returns this value, so the pager only asks for positions 0 to 7.
        /// </summary>
        int tabCount = 8;
        /// <summary>
        /// A snapshot of the fragment manager's list, refreshed on each GetItem call; it stays null
        /// until the first page is created.
        /// </summary>
        IList<Fragment> listFrag;
        FragmentManager fM;
        string Category = string.Empty;
        public SermonAdapter(FragmentManager fm, string category) : base(fm)
        {
            fM = fm;
            Category = category;
        }
        public override int Count
        {
            get
            {
                return tabCount;
            }
        }
        /// <summary>
        /// Tab labels are fixed per position; a position with no matching case returns a null
        /// title.
        /// </summary>
        public override ICharSequence GetPageTitleFormatted(int position)
        {
            ICharSequence tabTitle = null;
            switch (position)
            {
                case 0:
                    tabTitle = new Java.Lang.String("최신설교");
                    break;
                case 1:
                    tabTitle = new Java.Lang.String("시리즈");
                    break;
                case 2:
                    tabTitle = new Java.Lang.String("사경회");
                    break;
                case 3:
                    tabTitle = new Java.Lang.String("단편");
                    break;
                case 4:
                    tabTitle = new Java.Lang.String("강의");
                    break;
                case 5:
                    tabTitle = new Java.Lang.String("세미나");
                    break;
                case 6:
                    tabTitle = new Java.Lang.String("교직원");
                    break;
                case 7:
                    tabTitle = new Java.Lang.String("부교역자");
                    break;
                case 8:
                    tabTitle = new Java.Lang.String("외부강사");
                    break;
            }
            return tabTitle;
        }
        /// <summary>
        /// Runs each time the pager settles its primary page, calling OnResume on every fragment
        /// captured at the last GetItem.
        /// </summary>
        public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            base.SetPrimaryItem(container, position, objectValue);

            // 처음에 생성될 때 PagerAdapter는 Adapter생성하고 setAdapter 해서 아답터 연결해주고 PagerSlidingTabStrip.setViewPager(viewpager); 이걸해줘야합니다.
            // viewpager와 tab이 이때 묶이는데 이 과정이 생각보다 페이지가 넘어가는데 오래걸림.
            // 이제 페이지가 넘어가면 각 adapter에서 getListView().setOnScrollListener(onScrollListener); Listview에 onScrollLitener이 정의되어있지 않음으로 연결되지 않는다.
            // 연결이되지 않으면 새로고침도 click이벤트도 할 수 없다. 그래서 강제로 Listview에 ListViewOnScrollListener를 할당해 줌.
            // 로그인을 통해 들어오거나 처음부터 아답터가 바인딩되는 페이지가 넘어갈 땐 각 Adapter의 onResume를 실행해서 각 아답터의 리스트뷰에 onScrolllListener를 할당해줌.
            if (listFrag != null)
            {
                for (int i = 0; i < listFrag.Count; i++)
                {
                    listFrag[i].OnResume();
                }
            }
        }
        public override int GetItemPosition(Java.Lang.Object objectValue)
        {
            return base.GetItemPosition(objectValue);
        }
        [Obsolete]
        public override Java.Lang.Object InstantiateItem(View container, int position)
        {
            return base.InstantiateItem(container, position);
        }
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            return base.InstantiateItem(container, position);
        }
        public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
        {
            return base.IsViewFromObject(view, objectValue);
        }
        public override long GetItemId(int position)
        {
            return base.GetItemId(position);
        }
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            base.DestroyItem(container, position, objectValue);
        }
        /// <summary>
        /// FragmentPagerAdapter calls this only when no fragment exists yet for the position. It
        /// stores the matching title in the tabTitle field and refreshes listFrag before building
        /// the page.
        /// </summary>
        public override Fragment GetItem(int position)
        {
            switch (position)
            {
                case 0:
                    tabTitle = "최신설교";
                    break;
                case 1:
                    tabTitle = "시리즈";
                    break;
                case 2:
                    tabTitle = "사경회";
                    break;
                case 3:
                    tabTitle = "단편";
                    break;
                case 4:
                    tabTitle = "강의";
                    break;
                case 5:
                    tabTitle = "세미나";
                    break;
                case 6:
                    tabTitle = "교직원";
                    break;
                case 7:
                    tabTitle = "부교역자";
                    break;
                case 8:
                    tabTitle = "외부강사";
                    break;
            }
            listFrag = fM.Fragments;
            return TotalSermonListFragment.NewInstance(position, tabTitle, Category);
        }
    }
}
