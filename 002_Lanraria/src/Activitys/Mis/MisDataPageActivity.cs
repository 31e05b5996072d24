/*
 * Shows 11 slide pages in a ViewPager. Each page is a ScreenSlidePageFragment built by
 * ScreenSlidePagerAdapter, and DepthPageTransformer animates the swipe between pages. When a page
 * is selected, ScreenSlidePageChange finds that page's fragment, subscribes to its events and
 * plays the MP3 asset listed for that position in DataSource.mp3Data. The listener keeps one
 * MediaPlayer for the whole pager and releases it before every new track. Back steps one page
 * left, and on the first page it returns to MisMainActivity.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Java.Lang;
using Lanraria.CommonCodes;
using Lanraria.Fragments.Mis;

namespace Lanraria.Activitys.Mis
{
    [Activity(Theme = "@style/Mis_NoActionBar", Label = "새빛공동체", NoHistory = false, Icon = "@drawable/icon", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Sensor)]
    public class MisDataPageActivity : FragmentActivity
    {
        private ViewPager viewPager;
        private PagerAdapter pagerAdapter;
        /// <summary>
        /// Page count returned by ScreenSlidePagerAdapter.Count, so it bounds every position later
        /// used to index DataSource.mp3Data.
        /// </summary>
        private static int NUM_PAGES = 11;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Xamarin.Essentials is given the activity and saved state before its APIs are used;
            // OnRequestPermissionsResult below forwards permission results to it as well.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            SetContentView(Resource.Layout.mispagerview);

            viewPager = FindViewById<ViewPager>(Resource.Id.viewPager);
            // The true argument makes the ViewPager draw its child pages from last to first
            // instead of first to last.
            viewPager.SetPageTransformer(true, new DepthPageTransformer());
            viewPager.AddOnPageChangeListener(new ScreenSlidePageChange(this));

            // FragmentStatePagerAdapter creates fragments on demand through GetItem and keeps only
            // pages near the current one, so GetFragment can find only fragments that are
            // currently attached.
            pagerAdapter = new ScreenSlidePagerAdapter(SupportFragmentManager);
            viewPager.Adapter = pagerAdapter;
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public override void OnBackPressed()
        {
            // On the first page, Back leaves the pager for MisMainActivity. On any other page it
            // only moves one page left, so page 3 goes to page 2.
            if (viewPager.CurrentItem == 0)
            {
                RunOnUiThread(() =>
                {
                    Android.Content.Intent intent = new Android.Content.Intent(this, typeof(MisMainActivity));
                    // ClearTop with NewTask clears any activities above the main menu if it is
                    // already in the task. Finish then removes this pager, so Back from the menu
                    // does not return here.
                    intent.SetFlags(Android.Content.ActivityFlags.ClearTop);
                    intent.AddFlags(Android.Content.ActivityFlags.NewTask);
                    StartActivity(intent);
                    OverridePendingTransition(Resource.Animation.hold, Resource.Animation.disappear);
                    Finish();
                });
            }
            else
                viewPager.CurrentItem = viewPager.CurrentItem - 1;
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Forces a full collection of every generation right after the base disposal.
            System.GC.Collect(System.GC.MaxGeneration);
        }

        /// <summary>
        /// Page-change listener that owns the one MediaPlayer shared by all pages. It remembers the
        /// fragment of the last selected page so the player callbacks can toggle that page's play
        /// button.
        /// </summary>
        public class ScreenSlidePageChange : Java.Lang.Object, ViewPager.IOnPageChangeListener
        {
            private FragmentActivity activity = null;
            private Android.Media.MediaPlayer mediaPlayer = null;
            /// <summary>
            /// Fragment of the most recently selected page. Mp3Play and the player callbacks act on
            /// it, so it must be set before Mp3Play runs.
            /// </summary>
            private ScreenSlidePageFragment slideFragment = null;

            public ScreenSlidePageChange(FragmentActivity activity)
            {
                this.activity = activity;
            }

            public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
            {
            }

            public void OnPageScrollStateChanged(int state)
            {
            }

            public void OnPageSelected(int position)
            {
                slideFragment = GetFragment(position);
                slideFragment.Mp3PlayEvent -= Mp3Play; // 다시 선택된 페이지에 재생 핸들러가 겹치지 않도록
                slideFragment.Mp3PlayEvent += Mp3Play;
                // When the fragment reports a back-stack pop, the shared player is stopped, reset,
                // disposed and cleared, so no audio continues after the page is left.
                slideFragment.PopBackStackEvent += () =>
                {
                    if (mediaPlayer != null)
                    {
                        mediaPlayer.Stop();
                        mediaPlayer.Reset();
                        mediaPlayer.Dispose();
                        mediaPlayer = null;
                    }
                };
                // Selecting a page starts its track at once, without waiting for the play button.
                Mp3Play(position);
            }

            /// <summary>
            /// Plays the asset named at DataSource.mp3Data[position]. It is also the Mp3PlayEvent
            /// handler, which lets a fragment restart its track. Any earlier player is released
            /// first. A null or empty entry leaves the page silent, with no player.
            /// </summary>
            public void Mp3Play(int position)
            {
                if (mediaPlayer != null)
                {
                    mediaPlayer.Stop();
                    mediaPlayer.Reset();
                    mediaPlayer.Dispose();
                    mediaPlayer = null;
                }

                if (!System.String.IsNullOrEmpty(DataSource.mp3Data[position]))
                {
                    if (mediaPlayer == null)
                    {
                        // The current page's play button is hidden while the track plays; the
                        // Completion and Error handlers below show it again.
                        slideFragment.Mp3PlayButtonAlpha(Android.Views.ViewStates.Gone);

                        mediaPlayer = new Android.Media.MediaPlayer();
                        mediaPlayer.Completion += (sender, args) =>
                        {
                            slideFragment.Mp3PlayButtonAlpha(Android.Views.ViewStates.Visible);
                            mediaPlayer.Stop();
                        };
                        mediaPlayer.Error += (sender, args) =>
                        {
                            slideFragment.Mp3PlayButtonAlpha(Android.Views.ViewStates.Visible);
                            mediaPlayer.Stop();
                        };

                        // OpenFd returns a descriptor into the packaged file, and the offset and
                        // length select this asset's bytes within it. The descriptor is closed
                        // after SetDataSource and before Prepare.
                        Android.Content.Res.AssetFileDescriptor afd = activity.Assets.OpenFd(DataSource.mp3Data[position]);
                        mediaPlayer.Reset();
                        mediaPlayer.SetDataSource(afd.FileDescriptor, afd.StartOffset, afd.Length);
                        afd.Close();
                        mediaPlayer.Prepare();
                        mediaPlayer.Start();
                    }
                }
            }

            /// <summary>
            /// Scans SupportFragmentManager.Fragments and returns the first fragment whose Position
            /// matches, casting each entry to ScreenSlidePageFragment. If none matches, the last
            /// fragment scanned is returned; with no fragments the result is null.
            /// </summary>
            private ScreenSlidePageFragment GetFragment(int position)
            {
                ScreenSlidePageFragment fragment = null;

                for (int i = 0; i < activity.SupportFragmentManager.Fragments.Count; ++i)
                {
                    fragment = (ScreenSlidePageFragment)activity.SupportFragmentManager.Fragments[i];
                    if (fragment.Position == position)
                    {
                        break;
                    }
                }

                return fragment;
            }
        }

        public class ScreenSlidePagerAdapter : FragmentStatePagerAdapter
        {
            private AndroidX.Fragment.App.FragmentManager fragmentManager = null;

            public ScreenSlidePagerAdapter(AndroidX.Fragment.App.FragmentManager fm) : base(fm)
            {
                fragmentManager = fm;
            }

            public override int Count => NUM_PAGES;

            /// <summary>
            /// The position passed to this constructor is the value GetFragment later expects to
            /// find in fragment.Position.
            /// </summary>
            public override AndroidX.Fragment.App.Fragment GetItem(int position)
            {
                return new ScreenSlidePageFragment(position);
            }
        }
    }

    // 슬라이딩 줌아웃 효과(페이지 전환 이펙트) 안 씀
    public class ZoomOutPageTransformer : Java.Lang.Object, ViewPager.IPageTransformer
    {
        private static float MIN_SCALE = 0.85f;
        private static float MIN_ALPHA = 0.5f;

        /// <summary>
        /// position is the page's offset from centre in page widths. Beyond ±1 the page is hidden;
        /// inside that range it shrinks to no less than 0.85 and fades toward 0.5. For example, at
        /// 0.1 on a 1000×2000 page the scale is 0.9 and TranslationX is −50 − 100/2 = −100. Alpha
        /// is then 0.5 + (0.05 / 0.15) × 0.5 ≈ 0.67.
        /// </summary>
        public void TransformPage(Android.Views.View page, float position)
        {
            int pageWidth = page.Width;
            int pageHeight = page.Height;

            if (position < -1.0f)
            {
                page.Alpha = 0.0f;
            }
            else if (position <= 1.0f)
            {
                // scale 0.85f ~ 1.0f
                float scaleFactor = System.Math.Max(MIN_SCALE, 1.0f - System.Math.Abs(position));

                float vertical = pageHeight * (1.0f - scaleFactor) / 2.0f;
                float horizontal = pageWidth * (1.0f - scaleFactor) / 2.0f;

                if (position < 0.0f)
                    page.TranslationX = horizontal - vertical / 2.0f;
                else
                    page.TranslationX = -horizontal - vertical / 2.0f;

                page.ScaleX = scaleFactor;
                page.ScaleY = scaleFactor;

                // alpha 0.5f ~ 1.0f
                page.Alpha = (MIN_ALPHA + (scaleFactor - MIN_SCALE) / (1.0f - MIN_SCALE) * (1.0f - MIN_ALPHA));
            }
            else
            {
                page.Alpha = 0.0f;
            }
        }
    }

    // 슬라이딩 뎁스(페이지 넘김) 효과(페이지 전환 이펙트) 사용
    public class DepthPageTransformer : Java.Lang.Object, ViewPager.IPageTransformer
    {
        private static float MIN_SCALE = 0.75f;

        /// <summary>
        /// A page from −1 to 0 stays in place at full size and opacity. A page from 0 to 1 is
        /// shifted back by its own offset so it stays put, and it fades and shrinks toward 0.75.
        /// For example, at 0.5 on a 1080-wide page, alpha is 0.5, TranslationX is −540 and scale is
        /// 0.875.
        /// </summary>
        public void TransformPage(Android.Views.View page, float position)
        {
            int pageWidth = page.Width;

            if (position < -1.0f)
            {
                page.Alpha = 0.0f;
            }
            else if (position <= 0.0f)
            {
                page.Alpha = 1.0f;
                page.TranslationX = 0.0f;

                page.ScaleX = 1.0f;
                page.ScaleY = 1.0f;
            }
            else if (position <= 1.0f)
            {
                page.Alpha = 1.0f - position;
                page.TranslationX = pageWidth * -position;

                float scaleFactor = MIN_SCALE + (1.0f - MIN_SCALE) * (1.0f - System.Math.Abs(position));
                page.ScaleX = scaleFactor;
                page.ScaleY = scaleFactor;
            }
            else
            {
                page.Alpha = 0.0f;
            }
        }
    }
}
