/*
 * Shows integrated search results as eight tabbed pages whose titles carry per-category hit
 * counts. OnCreate reads the URL extra and splits its query on '^' into the search parameter and
 * the counts. It stores the parameter back on the Intent, builds the action bar, and hands the
 * values to SearchSermonAdapter, which creates a TotalSearchResultFragment per position. Back
 * handling unwinds in order: an open overlay menu, then a fullscreen or open sermon view fragment,
 * then a return to MainTitleActivity. ShareLink opens a share chooser from a '^'-separated string.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using com.refractored;
using System.Collections.Generic;
using Lanraria.CommonCodes;
using Lanraria.Fragments;
using static AndroidX.ViewPager.Widget.ViewPager;
using static Lanraria.CommonCodes.Util;
using AndroidX.AppCompat.App;
using Java.Lang;
using System;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentManager = AndroidX.Fragment.App.FragmentManager;

namespace Lanraria.Activitys
{
    // $통합검색
    [Activity(Label = "은샘공동체", Theme = "@style/MyTheme.Base", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class TotalSearchResultActivity : CommonCodes.BaseActivity
    {
        SearchSermonAdapter adapter;
        PagerSlidingTabStrip tabs;
        ViewPager pager;
        RelativeLayout SRrl;
        ProgressBar SRProgress;

        /// <summary>
        /// Search parameter taken from the first '^'-separated field of the query. It is also
        /// written to the Intent as PARAMETERS.
        /// </summary>
        public string TotalSearchParameter;

        /// <summary>
        /// The hit counts are kept as text, filled in OnCreate from the URL and passed to the
        /// adapter for tab titles.
        /// </summary>
        public string countSermon;
        public string countSeries;
        public string countBibleClass;
        public string countsortSermon;
        public string countSeminar;
        public string countEmployee;
        public string countSubman;
        public string countOutside;
        public string countLesson;


        /// <summary>
        /// Sets the custom action bar again and wires its two buttons the same way OnCreate does.
        /// OnBackPressed calls it after closing a sermon view fragment.
        /// </summary>
        public void actionBarSet()
        {
            SupportActionBar.SetDisplayShowCustomEnabled(true);
            SupportActionBar.SetCustomView(Resource.Layout.SearchEndAction_Action);
            SupportActionBar.Elevation = 0;

            var SearchTitleBackButton = FindViewById
            <ImageButton>(Resource.Id.SearchTitleBackButton);
            var TopScrollButton = FindViewById<ImageButton>(Resource.Id.TopScrollButton);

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
            TopScrollButton.Click += (s, e) =>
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

        public void actionBarShow()
        {
            SupportActionBar.Show();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.SearchEndView);

            // 검색결과(전체 탭) GET파라메터 확인
            string searchUrl = Intent.GetStringExtra("URL");
            // 1. 경로 뽑기
            string[] path1 = searchUrl.Split('?');
            // 2. parameter + ? 가려내기
            string[] path2 = path1[1].Split('^');

            // The URL must contain '?', and the part after it is split on '^': field 0 is the
            // search parameter and the rest are counts. With ten or more fields, fields 1–9 are
            // sermon, series, bible class, short sermon, seminar, employee, subman, outside and
            // lesson. For example, kw^3^1^0^2^5^0^1^0^4 gives countsortSermon 2 and countLesson 4.
            if (path2.Length > 9)
            {
                countSermon = path2[1];
                countSeries = path2[2];
                countBibleClass = path2[3];
                countsortSermon = path2[4];
                countSeminar = path2[5];
                countEmployee = path2[6];
                countSubman = path2[7];
                countOutside = path2[8];
                countLesson = path2[9];
            }
            else
            {
                // With nine or fewer fields there is no short-sermon count, so it is fixed at "0"
                // and each later count sits one index lower. This branch reads indices up to 8, so
                // it needs at least nine fields.
                countSermon = path2[1];
                countSeries = path2[2];
                countBibleClass = path2[3];
                countsortSermon = "0";
                countSeminar = path2[4];
                countEmployee = path2[5];
                countSubman = path2[6];
                countOutside = path2[7];
                countLesson = path2[8];
            }

            TotalSearchParameter = path2[0];
            // Written to this activity's Intent under PARAMETERS, where anything holding the
            // activity can read it.
            this.Intent.PutExtra("PARAMETERS", TotalSearchParameter);

            // The custom view is set before the button lookups below, because both buttons live in
            // that layout.
            SupportActionBar.SetDisplayShowCustomEnabled(true);
            SupportActionBar.SetCustomView(Resource.Layout.SearchEndAction_Action);
            SupportActionBar.Elevation = 0;

            var SearchTitleBackButton = FindViewById
            <ImageButton>(Resource.Id.SearchTitleBackButton);
            var TopScrollButton = FindViewById<ImageButton>(Resource.Id.TopScrollButton);

            SearchTitleBackButton.Click += (s, e) => {
                RunOnUiThread(() =>
                {
                    Fragment FRAGMENTMENU = SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                    // The overlay and menu fragments are added only when no MENUFRAG fragment
                    // exists, so repeated taps do not stack menus.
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
            TopScrollButton.Click += (s, e) =>
            {
                RunOnUiThread(() =>
                {
                    // Finishing here means back from the search activity does not return to these
                    // results.
                    Intent intent = new Intent(this, typeof(TotalSermonSearchActivity));
                    StartActivity(intent);
                    OverridePendingTransition(Resource.Animation.anim_left_in, Resource.Animation.anim_left_out);
                    Finish();
                });
            };


            // The adapter receives the counts as raw text and wraps each one in parentheses for
            // the titles.
            adapter = new SearchSermonAdapter(SupportFragmentManager, TotalSearchParameter,
                countSermon, countSeries, countBibleClass, countsortSermon, countSeminar, countEmployee, countSubman, countOutside, countLesson);
            pager = FindViewById<ViewPager>(Resource.Id.pager);
            tabs = FindViewById<PagerSlidingTabStrip>(Resource.Id.tabs);
            pager.Adapter = adapter;
            // Tabs are not stretched to share the strip's width equally, which suits eight titles
            // of differing length.
            tabs.ShouldExpand = false;
            tabs.SetViewPager(pager);

            // 탭 디자인 코드 공통으로
            tabs.SetPadding(20, 0, 20, 0);
            tabs.SetBackgroundColor(Color.Argb(255, 255, 255, 255));
            tabs.SetTabTextColor((int)Color.Argb(255, 119, 119, 119));
            tabs.UnderlineColor = (int)Color.Argb(255, 242, 242, 242);
            tabs.UnderlineHeight = 5;
            tabs.IndicatorColor = (int)Color.Argb(255, 181, 42, 54);
            tabs.IndicatorHeight = 20;
            tabs.TabTextColorSelected = ColorStateList.ValueOf((Color.Argb(255, 181, 42, 54)));

            var listener = tabs.OnPageChangeListener;

            // 5.0 보다 낮으면 $폰트조정, 하이라이트 길이 수정
            if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
            {
                tabs.TabTextSize = 25;
                tabs.UnderlineHeight = 3;
                tabs.IndicatorHeight = 10;
            }


            SRrl = FindViewById<RelativeLayout>(Resource.Id.SearchEndrlayout);

            SRProgress = FindViewById<ProgressBar>(Resource.Id.progress);
            SRProgress.Activated = true;
            SRProgress.Clickable = true;
            // Below Android M the loading overlay is hidden at once. On M and later it stays until
            // progressOFF is called.
            if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.M) progressOFF();


            // 뒤로가기 - 프로그램 종료
            BackPressClose();
        }

        /// <summary>
        /// Lets other code run this activity's OnResume directly.
        /// </summary>
        public void searchActivityOnResume()
        {
            OnResume();
        }

        // $ProgressBar OFF
        public void progressOFF()
        {
            // Each view is null-checked because progressOFF is public and may run before OnCreate
            // has found the views.
            if (SRProgress != null)
            {
                if (SRProgress.Visibility == ViewStates.Visible) SRProgress.Visibility = ViewStates.Gone;
            }
            if (SRrl != null) SRrl.Visibility = ViewStates.Gone;
        }

        // $뒤로가기 버튼 처리.
        public override void OnBackPressed()
        {
            // Both tags are looked up before branching. MENUFRAG is looked up only once the
            // overlay is known to be open.
            Fragment FRAGMENTSermonView = SupportFragmentManager.FindFragmentByTag("SERMONVIEW");
            Fragment FRAGMENTOPACITY = SupportFragmentManager.FindFragmentByTag("OPACITY");

            // The overlay menu has first priority: back removes the overlay and the menu, pops
            // both entries and keeps the activity.
            if (FRAGMENTOPACITY != null)
            {
                // 투명도 및 메뉴화면 삭제
                LayoutNavigation.BaseRemoveFragment(this, FRAGMENTOPACITY);
                Fragment FRAGMENTMENU = SupportFragmentManager.FindFragmentByTag("MENUFRAG");
                LayoutNavigation.BaseRemoveFragment(this, FRAGMENTMENU);
                SupportFragmentManager.PopBackStackImmediate("OPACITY", FragmentManager.PopBackStackInclusive);
                SupportFragmentManager.PopBackStackImmediate("MENUFRAG", FragmentManager.PopBackStackInclusive);
            }
            else if (FRAGMENTSermonView != null && FRAGMENTOPACITY == null)
            {
                // 설교영상 전체 보기 시 화면 돌리기기
                if (FRAGMENTSermonView.Activity.RequestedOrientation == ScreenOrientation.Landscape)
                {
                    // A landscape request on the sermon view's activity means its video is
                    // fullscreen. This branch restores the window flags and status bar and
                    // detaches CommonFullscreenContainer from the decor view. It then signals the
                    // custom view callback and returns to portrait, leaving the fragment open.
                    View FSVView = FRAGMENTSermonView.View;
                    // 영상 전체화면
                    var orientate = ScreenOrientation.Portrait;
                    var window = FRAGMENTSermonView.Activity.Window;
                    var attributes = window.Attributes;
                    // Clearing Fullscreen and adding the system-bar, split-touch and inset flags
                    // brings the status bar back.
                    window.ClearFlags(WindowManagerFlags.Fullscreen);

                    if (FSVView != null) FSVView.SystemUiVisibility = StatusBarVisibility.Visible;

                    attributes.Flags = WindowManagerFlags.DrawsSystemBarBackgrounds | WindowManagerFlags.SplitTouch | WindowManagerFlags.LayoutInsetDecor | WindowManagerFlags.LayoutInScreen;
                    window.AddFlags(attributes.Flags);
                    window.Attributes = attributes;

                    // The status bar is recolored only on M and later.
                    if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.M) window.SetStatusBarColor(Color.ParseColor("#BF3E42"));

                    if (CommonFullscreenContainer != null)
                    {
                        FrameLayout decor = (FrameLayout)FRAGMENTSermonView.Activity.Window.DecorView;
                        decor.RemoveView(CommonFullscreenContainer);
                    }
                    CommonFullscreenContainer = null;
                    FSVView = null;

                    CommonCustomViewCallback.OnCustomViewHidden();

                    // Activity의 방향을 정해줌.
                    FRAGMENTSermonView.Activity.RequestedOrientation = orientate;
                }
                else
                {
                    // In portrait, back closes the sermon view: the fragment is removed and its
                    // back-stack entry popped. OnResume is then called directly on every remaining
                    // fragment to refresh it, and the action bar is rebuilt.
                    LayoutNavigation.BaseRemoveFragment(this, FRAGMENTSermonView);

                    SupportFragmentManager.PopBackStackImmediate("SERMONVIEW", FragmentManager.PopBackStackInclusive);

                    // $나머지도 리플래시
                    IList<Fragment> fragments =
            SupportFragmentManager.Fragments;
                    if (fragments != null) foreach (Fragment item in fragments) item.OnResume();

                    actionBarSet();
                }
            }
            else
            {
                // 가장 최근 백스텍을 지워준다.
                SupportFragmentManager.PopBackStackImmediate();

                // With nothing else open, back returns to MainTitleActivity as a new task without
                // the default animation, plays the left-in/left-out transition and finishes.
                Intent intent = new Intent(this, typeof(MainTitleActivity));
                intent.SetFlags(ActivityFlags.NoAnimation);
                intent.AddFlags(ActivityFlags.NewTask);
                StartActivity(intent);
                OverridePendingTransition(Resource.Animation.anim_left_in, Resource.Animation.anim_left_out);

                Finish();

            }
        }

        // $공유하기 인텐트
        public async void ShareLink(string url)
        {
            // 공유하기 인텐트 처리부분
            var intent = new Intent(Intent.ActionSend);
            // The url argument is '^'-separated: field 1 becomes the shared text and field 2 the
            // subject, while field 0 is ignored. It therefore needs at least three fields; for
            // example, x^body^title shares body with the subject title.
            intent.SetType("text/plain");
            string[] getstr = url.Split('^');
            intent.PutExtra(Intent.ExtraSubject, getstr[2]);
            intent.PutExtra(Intent.ExtraText, getstr[1]);

            var intentChooser = Intent.CreateChooser(intent, "공유");
            // The chooser is started for a result with request code 0.
            StartActivityForResult(intentChooser, 0);
        }
    }

    // $어댑터 설정
    public class SearchSermonAdapter : FragmentPagerAdapter
    {
        /// <summary>
        /// Eight pages, positions 0–7, whose titles come from GetPageTitleFormatted.
        /// </summary>
        int tabCount = 8;
        private string Searchparameters;
        public string countSermon;
        public string countSeries;
        public string countBibleClass;
        public string countsortSermon;
        public string countSeminar;
        public string countEmployee;
        public string countSubman;
        public string countOutside;
        public string countLesson;

        /// <summary>
        /// Fragments taken from the manager each time GetItem creates a page. SetPrimaryItem walks
        /// this list.
        /// </summary>
        private IList<Fragment> listFrag;
        private FragmentManager fM;

        // 생성자
        public SearchSermonAdapter(FragmentManager fm, string parameters, string sermon, string series,
            string bibleclass, string sortSermon, string seminar, string employee, string subman, string outside, string lesson) : base(fm)
        {
            // Each count is wrapped in parentheses once here. For example, sermon "12" becomes
            // "(12)" and the first tab reads "설교 (12)".
            this.Searchparameters = parameters;
            this.countSermon = "(" + sermon + ")";
            this.countSeries = "(" + series + ")";
            this.countBibleClass = "(" + bibleclass + ")";
            this.countsortSermon = "(" + sortSermon + ")";
            this.countSeminar = "(" + seminar + ")";
            this.countEmployee = "(" + employee + ")";
            this.countSubman = "(" + subman + ")";
            this.countOutside = "(" + outside + ")";
            this.countLesson = "(" + lesson + ")";

            this.fM = fm;
        }

        public override int Count
        {
            get { return this.tabCount; }
        }

        /// <summary>
        /// ViewPager calls this when it sets the current page. Once GetItem has filled listFrag,
        /// every fragment in the list gets OnResume called directly, not only the primary one.
        /// Before the first GetItem the list is null and nothing happens.
        /// </summary>
        public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            base.SetPrimaryItem(container, position, objectValue);
            if (listFrag != null)
            {
                for (int i = 0; i < listFrag.Count; i++)
                {
                    listFrag[i].OnResume();
                }
            }
        }


        public override ICharSequence GetPageTitleFormatted(int position)
        {
            ICharSequence rString = null;

            // Position 4 shows the lesson count and positions 5–7 show seminar, employee and
            // subman. This title order differs from the order of the count fields in the URL.
            switch (position)
            {
                case 0:
                    rString = new Java.Lang.String("설교 " + countSermon);
                    break;
                case 1:
                    rString = new Java.Lang.String("시리즈 " + countSeries);
                    break;
                case 2:
                    rString = new Java.Lang.String("사경회 " + countBibleClass);
                    break;
                case 3:
                    rString = new Java.Lang.String("단편 " + countsortSermon);
                    break;
                case 4:
                    rString = new Java.Lang.String("강의 " + countLesson);
                    break;
                case 5:
                    rString = new Java.Lang.String("세미나 " + countSeminar);
                    break;
                case 6:
                    rString = new Java.Lang.String("교직원 " + countEmployee);
                    break;
                case 7:
                    rString = new Java.Lang.String("부교역자 " + countSubman);
                    break;
                case 8:
                    rString = new Java.Lang.String("외부강사 " + countOutside);
                    break;
            }
            return rString;
        }

        public override AndroidX.Fragment.App.Fragment GetItem(int position)
        {
            // The list is taken from the manager before the new page's fragment is created and
            // returned.
            listFrag = fM.Fragments;
            // $검색결과 구분 Fragment TotalSearchResult
            return TotalSearchResultFragment.NewInstance(position, Searchparameters);
        }
    }
}
