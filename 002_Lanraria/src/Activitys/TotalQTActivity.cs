/*
 * Hosts six tabbed pages in a ViewPager under a styled tab strip; each page is a TotalQTFragment
 * built from its tab position. The Intent's type extra picks the starting tab. Back handling first
 * closes an open overlay and menu pair, and otherwise returns to MainTitleActivity. The action bar
 * buttons either open that overlay and menu pair or move to TotalSermonSearchActivity, finishing
 * this activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.refractored;
using Lanraria.CommonCodes;
using Lanraria.Fragments;
using Android.Graphics;
using Android.Content.Res;
using Android.Content;
using AndroidX.AppCompat.App;
using AndroidX.ViewPager.Widget;
using AndroidX.Fragment.App;
using static AndroidX.ViewPager.Widget.ViewPager;
using System;
using Java.Lang;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentManager = AndroidX.Fragment.App.FragmentManager;

namespace Lanraria.Activitys
{
    [Activity(Label = "은샘공동체", Theme = "@style/MyTheme.Base", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class TotalQTActivity : CommonCodes.BaseActivity
    {
        QTAdapter adapter;
        PagerSlidingTabStrip tabs;
        ViewPager pager;
        RelativeLayout QTrl;
        ProgressBar QTProgress;

        public void actionBarShow()
        {
            SupportActionBar.Show();
        }


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.TotalQTView);

            // 어댑터 연결.
            adapter = new QTAdapter(SupportFragmentManager);
            pager = FindViewById<ViewPager>(Resource.Id.pager);
            tabs = FindViewById<PagerSlidingTabStrip>(Resource.Id.tabs);
            pager.Adapter = adapter;
            tabs.ShouldExpand = true;

            // The type extra is a page index and defaults to 0 when absent. ViewPager clamps it
            // into the range 0–5 of the adapter's six pages.
            int MenuType = Intent.GetIntExtra("type", 0);
            pager.SetCurrentItem(MenuType, true);
            tabs.SetViewPager(pager);
            int tabsTextSize = tabs.TabTextSize;
            // Size 60 stays on Lollipop and later; the block below drops it to 25 on older
            // versions, along with thinner underline and indicator bars.
            tabs.TabTextSize = 60;

            // 공통
            tabs.SetPadding(20, 0, 20, 0);
            tabs.SetBackgroundColor(Color.Argb(255, 255, 255, 255));
            tabs.SetTabTextColor((int)Color.Argb(255, 119, 119, 119));
            tabs.UnderlineColor = (int)Color.Argb(255, 242, 242, 242);
            tabs.UnderlineHeight = 5;
            tabs.IndicatorColor = (int)Color.Argb(255, 181, 42, 54);
            tabs.IndicatorHeight = 20;
            tabs.TabTextColorSelected = ColorStateList.ValueOf(Color.Argb(255, 181, 42, 54));

            // 5.0 보다 낮으면 $폰트조정, 하이라이트 길이 수정
            if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
            {
                tabs.TabTextSize = 25;
                tabs.UnderlineHeight = 3;
                tabs.IndicatorHeight = 10;
            }

            QTrl = FindViewById<RelativeLayout>(Resource.Id.QTslayout);

            QTProgress = FindViewById<ProgressBar>(Resource.Id.progress);
            QTProgress.Activated = true;
            QTProgress.Clickable = true;

            // Below Android M the loading overlay is hidden at once. On M and later it stays until
            // progressOFF is called.
            if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.M) progressOFF();



            // 뒤로가기 - 프로그램 종료
            BackPressClose();
        }

        // $ProgressBar OFF
        public void progressOFF()
        {
            // Each view is null-checked because progressOFF is public and may run before OnCreate
            // has found the views.
            if (QTProgress != null)
            {
                if (QTProgress.Visibility == ViewStates.Visible) QTProgress.Visibility = ViewStates.Gone;
            }
            if (QTrl != null) QTrl.Visibility = ViewStates.Gone;
        }

        public override void OnBackPressed()
        {

            // An OPACITY fragment means the overlay menu is open. Back removes it and MENUFRAG,
            // pops both back-stack entries and keeps the activity.
            Fragment FRAGMENTOPACITY = SupportFragmentManager.FindFragmentByTag("OPACITY");
            if (FRAGMENTOPACITY != null)
            {
                // 투명도 및 메뉴화면 삭제
                LayoutNavigation.BaseRemoveFragment(this, FRAGMENTOPACITY);
                Fragment FRAGMENTMENU = SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                LayoutNavigation.BaseRemoveFragment(this, FRAGMENTMENU);
                SupportFragmentManager.PopBackStackImmediate("OPACITY", FragmentManager.PopBackStackInclusive);
                SupportFragmentManager.PopBackStackImmediate("MENUFRAG", FragmentManager.PopBackStackInclusive);
            }
            else
            {
                // 가장 최근 백스텍을 지워준다.
                SupportFragmentManager.PopBackStackImmediate();

                // With no overlay, back returns to MainTitleActivity as a new task without the
                // default animation, plays the left-in/left-out transition and finishes this
                // activity.
                Intent intent = new Intent(this, typeof(MainTitleActivity));
                intent.SetFlags(ActivityFlags.NoAnimation);
                intent.AddFlags(ActivityFlags.NewTask);
                StartActivity(intent);
                OverridePendingTransition(Resource.Animation.anim_left_in, Resource.Animation.anim_left_out);
                Finish();
            }
        }

        // $액션바 설정
        public override void SetActionBar()
        {
            SupportActionBar.SetDisplayShowCustomEnabled(true);
            SupportActionBar.SetCustomView(Resource.Layout.Search_Action);
            SupportActionBar.Elevation = 0;

            // SetCustomView must run before these lookups, because the buttons live in that custom
            // layout.
            var SearchTitleBackButton = FindViewById
            <ImageButton>(Resource.Id.SearchTitleBackButton);
            // The TopScrollButton view serves here as the button that opens
            // TotalSermonSearchActivity.
            var SermonTitleSearchButton = FindViewById<ImageButton>(Resource.Id.TopScrollButton);

            // The overlay and menu fragments are added only when no MENUFRAG fragment exists, so
            // repeated taps do not stack menus.
            SearchTitleBackButton.Click += (s, e) =>
            {
                RunOnUiThread(() =>
                {
                    Fragment FRAGMENTMENU = SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                    if (FRAGMENTMENU == null)
                    {
                        Bundle bundle1 = new Bundle();
                        bundle1.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<Fragments.OpacityFragment>(this, bundle1, "OPACITY");

                        Bundle bundle2 = new Bundle();
                        bundle2.PutString("PAGETYPE", "MAIN");
                        LayoutNavigation.BaseFragmentMove<Fragments.MenuFragment>(this, bundle2, "MENUFRAG");
                    }

                });
            };

            // $신속설교 확인용((ex: 어제, 그제))
            SermonTitleSearchButton.Click += (s, e) =>
            {
                RunOnUiThread(() =>
                {
                    Intent intent = new Intent(this, typeof(TotalSermonSearchActivity));
                    StartActivity(intent);
                    OverridePendingTransition(Resource.Animation.anim_left_in, Resource.Animation.anim_left_out);
                    Finish();
                });
            };

        }

    }

    // $어댑터 설정 - 경건컬럼, 스펄전과 QT, 패커 QT, 은혜와 사명, 청교도 묵상, 하나님을 맛보는 묵상
    public class QTAdapter : FragmentPagerAdapter
    {
        /// <summary>
        /// Fixed at six, matching the titles for positions 0–5 in GetPageTitleFormatted.
        /// </summary>
        int tabCount = 6;
        public QTAdapter(FragmentManager fm) : base(fm)
        {
        }

        public override int Count
        {
            get { return this.tabCount; }
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            ICharSequence rString = null;

            // A position outside 0–5 leaves the title null.
            switch (position)
            {
                case 0:
                    rString = new Java.Lang.String("경건컬럼");
                    break;
                case 1:
                    rString = new Java.Lang.String("스펄전과 함께 QT");
                    break;
                case 2:
                    rString = new Java.Lang.String("J.I패커와 함께 QT");
                    break;
                case 3:
                    rString = new Java.Lang.String("은혜와 사명");
                    break;
                case 4:
                    rString = new Java.Lang.String("청교도 묵상");
                    break;
                case 5:
                    rString = new Java.Lang.String("하나님을 맛보는 묵상");
                    break;
            }
            return rString;
        }

        public override AndroidX.Fragment.App.Fragment GetItem(int position)
        {
            // FragmentPagerAdapter calls this only when the manager holds no fragment for the
            // position yet. Each position index becomes the fragment's page selector.
            return TotalQTFragment.NewInstance(position);
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            base.DestroyItem(container, position, objectValue);
        }
    }
}
