/*
 * Main menu of the section. It places the list button, title image and pager button using margins
 * computed from ScreenBound, and links them to MisListActivity, MisDataPageActivity and
 * MainTitleActivity. Each move starts the target with ClearTop and NewTask and then finishes this
 * activity. Touches go to a GestureDetector, whose OnGestureListener turns a horizontal fling into
 * the same moves: a left fling opens the pager and a right fling opens the title screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using Lanraria.CommonCodes;

namespace Lanraria.Activitys.Mis
{
    [Activity(Theme = "@style/Mis_NoActionBar", Label = "새빛공동체", NoHistory = false, Icon = "@drawable/icon",  ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MisMainActivity : MisBaseActivity
    {
        private GestureDetector gestureDetector;

        private OnGestureListener gestureListener;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.mispagemain);

            Button btnBack = FindViewById<Button>(Resource.Id.btnBack);
            // 미스 찬양 리스트뷰 페이지 이동 버튼
            Button btnListPage = FindViewById<Button>(Resource.Id.btnListPage);
            ImageView ImageTopTitle = FindViewById<ImageView>(Resource.Id.ImageTopTitle);
            // 미스 찬양 페이저뷰 페이지 이동 버튼
            Button btnPagerPage = FindViewById<Button>(Resource.Id.btnPagerPage);

            // 이미지 및 버튼 마진값 설정
            var viewparam = btnListPage.LayoutParameters as ViewGroup.MarginLayoutParams;
            var framelayoutparam = new FrameLayout.LayoutParams(btnListPage.LayoutParameters);
            // Mirrors the button to the right edge, using its left margin as the gap: X 1080,
            // width 150 and left margin 30 give 900.
            framelayoutparam.SetMargins(ScreenBound.X - viewparam.Width - viewparam.LeftMargin, viewparam.TopMargin, 0, 0);
            btnListPage.LayoutParameters = framelayoutparam;
            btnListPage.RequestLayout();

            viewparam = ImageTopTitle.LayoutParameters as ViewGroup.MarginLayoutParams;
            framelayoutparam = new FrameLayout.LayoutParams(ImageTopTitle.LayoutParameters);
            // Centres the title and then raises it by 120 px. With X 1080, Y 1920 and a 400×300
            // image, the title is placed at 340, 690.
            framelayoutparam.SetMargins((ScreenBound.X - viewparam.Width) / 2, (ScreenBound.Y - viewparam.Height) / 2 - 120, 0, 0);
            ImageTopTitle.LayoutParameters = framelayoutparam;
            ImageTopTitle.RequestLayout();

            viewparam = btnPagerPage.LayoutParameters as ViewGroup.MarginLayoutParams;
            framelayoutparam = new FrameLayout.LayoutParams(btnPagerPage.LayoutParameters);
            // Keeps the button centred horizontally, with its own height plus its bottom margin
            // above ScreenBound.Y.
            framelayoutparam.SetMargins((ScreenBound.X - viewparam.Width) / 2, ScreenBound.Y - viewparam.Height - viewparam.BottomMargin, 0, 0);
            btnPagerPage.LayoutParameters = framelayoutparam;
            btnPagerPage.RequestLayout();

            btnBack.Click += (sender, e) =>
            {
                RunOnUiThread(() =>
                {
                    Intent intent = new Intent(this, typeof(MainTitleActivity));
                    // ClearTop with NewTask clears any activities above the title screen if it is
                    // already in the task. Finish drops this menu so Back does not return to it.
                    intent.SetFlags(ActivityFlags.ClearTop);
                    intent.AddFlags(ActivityFlags.NewTask);
                    StartActivity(intent);
                    OverridePendingTransition(Resource.Animation.hold, Resource.Animation.disappear);
                    Finish();
                });
            };

            btnListPage.Click += (sender, e) =>
            {
                RunOnUiThread(() =>
                {
                    Intent intent = new Intent(this, typeof(MisListActivity));
                    intent.SetFlags(ActivityFlags.ClearTop);
                    intent.AddFlags(ActivityFlags.NewTask);
                    StartActivity(intent);
                    OverridePendingTransition(Resource.Animation.slide_in_right, Resource.Animation.slide_out_left);
                    Finish();
                });
            };

            btnPagerPage.Click += (sender, e) =>
            {
                Intent intent = new Intent(this, typeof(MisDataPageActivity));
                intent.SetFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.NewTask);
                StartActivity(intent);
                OverridePendingTransition(Resource.Animation.slide_in_right, Resource.Animation.slide_out_left);
                Finish();
            };

            // 좌우 스와이프 시그널 획득
            gestureListener = new OnGestureListener(this);
            gestureDetector = new GestureDetector(this, gestureListener);
        }

        public override void OnBackPressed()
        {
            RunOnUiThread(() =>
            {
                Intent intent = new Intent(this, typeof(MainTitleActivity));
                intent.SetFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.NewTask);
                StartActivity(intent);
                OverridePendingTransition(Resource.Animation.hold, Resource.Animation.disappear);
                Finish();
            });
        }

        /// <summary>
        /// Touches that child views do not consume arrive here and are fed to the detector, which
        /// calls OnFling on a fling. The detector's boolean result is returned as is.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            return gestureDetector.OnTouchEvent(e);
        }
    }

    // 좌우 스와이프 시(화면 넘김) 시그널 획득
    public class OnGestureListener : GestureDetector.SimpleOnGestureListener
    {
        /// <summary>
        /// Activity from which a recognised swipe starts the next screen and which the swipe then
        /// finishes.
        /// </summary>
        private AndroidX.AppCompat.App.AppCompatActivity activity;

        private float SWIPE_START_X = 0.0f;
        private float SWIPE_END_X = 100.0f;

        /// <summary>
        /// Thresholds used by OnFling: at most 300 px of vertical drift, at least 120 px of
        /// horizontal travel, and more than 200 px/s of horizontal speed.
        /// </summary>
        private float SWIPE_MAX_OFF_PATH = 300.0f;
        private float SWIPE_MIN_DISTANCE = 120.0f;
        private float SWIPE_THRESHOLD_VELOCITY = 200.0f;

        public OnGestureListener(AndroidX.AppCompat.App.AppCompatActivity activity)
        {
            this.activity = activity;
        }

        /// <summary>
        /// A fling counts only if its vertical drift stays within 300 px, and its direction then
        /// comes from the sign of the horizontal travel. For example, touching down at x 600 and
        /// lifting at x 420 with velocityX −900 travels 180 px left, so the pager opens. The same
        /// move to the right opens MainTitleActivity. Anything else falls through to the base
        /// handler.
        /// </summary>
        public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            if (System.Math.Abs(e1.GetY() - e2.GetY()) > SWIPE_MAX_OFF_PATH)
            {
                return false;
            }
            else if (e1.GetX() - e2.GetX() > SWIPE_MIN_DISTANCE &&
                     System.Math.Abs(velocityX) > SWIPE_THRESHOLD_VELOCITY)
            {
                // 왼쪽으로 스와이프시 찬양페이지뷰로 이동
                Intent intent = new Intent(activity, typeof(MisDataPageActivity));
                intent.SetFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.NewTask);
                activity.StartActivity(intent);
                activity.OverridePendingTransition(Resource.Animation.slide_in_right, Resource.Animation.slide_out_left);
                activity.Finish();
                // False is still returned after navigating, so the detector reports the fling as
                // not consumed.
                return false;
            }
            else if (e2.GetX() - e1.GetX() > SWIPE_MIN_DISTANCE &&
                     System.Math.Abs(velocityX) > SWIPE_THRESHOLD_VELOCITY)
            {
                // 오른쪽으로 스와이프시 메인 화면으로 이동
                Intent intent = new Intent(activity, typeof(MainTitleActivity));
                intent.SetFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.NewTask);
                activity.StartActivity(intent);
                activity.OverridePendingTransition(Resource.Animation.hold, Resource.Animation.disappear);
                activity.Finish();
                return false;
            }

            return base.OnFling(e1, e2, velocityX, velocityY);
        }
    }
}
