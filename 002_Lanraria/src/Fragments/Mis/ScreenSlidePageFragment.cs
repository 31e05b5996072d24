/*
 * Shows one full-screen slide. The page index picks an image asset from the "kr" list in
 * DataSource.ImageData, and a play button is placed at the bottom centre of the screen. The index
 * is kept in Arguments, so a recreated fragment gets it back in OnCreate before OnCreateView reads
 * it. The host subscribes to Mp3PlayEvent, raised with the page index when play is tapped, and to
 * PopBackStackEvent, raised before the back button leaves for MisMainActivity.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using AndroidX.Fragment.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.IO;
using System.Runtime;
using Lanraria.CommonCodes;
using Lanraria.Activitys.Mis;

namespace Lanraria.Fragments.Mis
{
    public class ScreenSlidePageFragment : AndroidX.Fragment.App.Fragment
    {
        public int Position { get; set; }
        private int BottomMargin = 0;
        private Button btnBack;
        private Button btnPlay;
        /// <summary>
        /// Measured from the activity's default display on every read, so after rotation it returns
        /// the new width and height.
        /// </summary>
        public Android.Graphics.Point ScreenBound
        {
            get
            {
                Android.Graphics.Point size = new Android.Graphics.Point();
                Activity.WindowManager.DefaultDisplay.GetSize(size);
                return size;
            }
        }

        
        // 시스템이 프레그먼트를 다시 만들 때 사용 (위치는 Arguments에서 복원)
        public ScreenSlidePageFragment()
        {
        }

        /// <summary>
        /// Stores the index both in the property and in Arguments under "Position", the key that
        /// OnCreate reads back.
        /// </summary>
        public ScreenSlidePageFragment(int position)
        {
            Position = position;
            Arguments = new Bundle();
            Arguments.PutInt("Position", position);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (Arguments != null)
                Position = Arguments.GetInt("Position");
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            ViewGroup rootView = (ViewGroup)inflater.Inflate(Resource.Layout.MisFragmentSlideImg, container, false);
            // Opens the asset named at Position in the "kr" image list; an index past the end of
            // that list throws here. The stream is closed as soon as the drawable has been built
            // from it.
            Stream stream = Activity.Assets.Open(DataSource.ImageData["kr"][Position]);
            Drawable drawable = Drawable.CreateFromStream(stream, null);
            stream.Close();
            ImageView imageView = rootView.FindViewById<ImageView>(Resource.Id.ImgSlide);
            btnBack = rootView.FindViewById<Button>(Resource.Id.btnBack);
            btnPlay = rootView.FindViewById<Button>(Resource.Id.btnPlay);

            imageView.SetImageDrawable(drawable);

            #region Play Button 배치
            ViewGroup.MarginLayoutParams viewparam = btnPlay.LayoutParameters as ViewGroup.MarginLayoutParams;
            Android.Widget.FrameLayout.LayoutParams framelayoutparam = new FrameLayout.LayoutParams(btnPlay.LayoutParameters);
            // The left margin centres the button, and the top margin puts it BottomMargin above
            // the bottom edge. Example: a 1080 by 1920 screen, a button 200 wide and a bottom
            // margin of 300 give a left margin of 440 and a top margin of 1620.
            framelayoutparam.SetMargins((ScreenBound.X - viewparam.Width) / 2, ScreenBound.Y - viewparam.BottomMargin, 0, 0);
            btnPlay.LayoutParameters = framelayoutparam;
            btnPlay.RequestLayout();
            // The original bottom margin has to be saved now, because the new params set above
            // have a bottom margin of 0 and rereading them later would lose the value;
            // OnConfigurationChanged uses this copy.
            BottomMargin = viewparam.BottomMargin;
            #endregion

            // On the UI thread the host is told first, then the back stack is popped,
            // MisMainActivity starts as a new task without the default animation, and this
            // activity finishes.
            btnBack.Click += (sender, e) =>
            {
                Activity.RunOnUiThread(() =>
                {
                    if (PopBackStackEvent != null)
                        PopBackStackEvent();
                    Activity.SupportFragmentManager.PopBackStackImmediate();
                    Intent intent = new Intent(Activity, typeof(MisMainActivity));
                    intent.SetFlags(ActivityFlags.NoAnimation);
                    intent.AddFlags(ActivityFlags.NewTask);
                    Activity.StartActivity(intent);
                    Activity.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.stay);
                    Activity.Finish();
                });
            };

            // Passes this page's index so the host knows which slide's audio to play.
            btnPlay.Click += (sender, e) =>
            {
                if (Mp3PlayEvent != null)
                    Mp3PlayEvent(Position);
            };

            return rootView;
        }

        /// <summary>
        /// Repeats the play-button placement with the new screen size after a rotation, using the
        /// saved BottomMargin rather than the current params.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            if(newConfig.Orientation == Android.Content.Res.Orientation.Portrait || newConfig.Orientation == Android.Content.Res.Orientation.Landscape)
            {
                ViewGroup.MarginLayoutParams viewparam = btnPlay.LayoutParameters as ViewGroup.MarginLayoutParams;
                Android.Widget.FrameLayout.LayoutParams framelayoutparam = new FrameLayout.LayoutParams(btnPlay.LayoutParameters);
                framelayoutparam.SetMargins((ScreenBound.X - viewparam.Width) / 2, ScreenBound.Y - BottomMargin  , 0, 0);
                btnPlay.LayoutParameters = framelayoutparam;
                btnPlay.RequestLayout();
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            GC.Collect(GC.MaxGeneration);
        }

        /// <summary>
        /// Sets the play button's visibility to the given state; it works only after OnCreateView
        /// has found btnPlay.
        /// </summary>
        public void Mp3PlayButtonAlpha(Android.Views.ViewStates state)
        {
            btnPlay.Visibility = state;
        }

        #region 이벤트 정의 영역
        public delegate void Mp3PlayEventHandler(int position);
        public event Mp3PlayEventHandler Mp3PlayEvent;

        public delegate void PopBackStackEventHandler();
        public event PopBackStackEventHandler PopBackStackEvent;
        #endregion
    }
}
