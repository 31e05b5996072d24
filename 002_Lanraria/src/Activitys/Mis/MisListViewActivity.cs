/*
 * Shows one list item's image full screen, with play and pause buttons for its MP3, chosen by the
 * Position extra from the list. The track starts as soon as the screen opens. The buttons pause
 * and resume one MediaPlayer, and after the track ends or fails, Play rebuilds the player through
 * Mp3Setting. The buttons are placed bottom-centre from margins computed with ScreenBound, and
 * they are placed again after rotation using a cached bottom margin. Leaving releases the player
 * and returns the list's scroll offset to MisListActivity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using System;
using Android.Content.Res;
using Lanraria.CommonCodes;
using Android.Media;
using Android.Views;

namespace Lanraria.Activitys.Mis
{
    [Activity(Theme = "@style/Mis_NoActionBar", Label = "새빛공동체", NoHistory = false, Icon = "@drawable/icon", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Sensor)]
    public class MisListViewActivity : MisBaseActivity
    {
        private Button btnPlay = null;
        private Button btnPause = null;
        private MediaPlayer mediaPlayer = null;
        // 재생중인지 체크 : 재생 > 일시정지 > 재생 구현을 위한 bool값
        private bool IsPlaying = false;
        // 재생,일시정지버튼 하단여백 미리 값 저장해둠(화면 회전상태일 때 단말기에 맞게 여백 넣기 위해)
        private int BottomMargin = 0;

        /// <summary>
        /// Index into DataSource.ImageData["kr"] and DataSource.mp3Data sent by MisListActivity, or
        /// -1 when the extra is absent.
        /// </summary>
        private int Position => Intent.GetIntExtra("Position", -1);

        /// <summary>
        /// List scroll offset received from MisListActivity, kept only to send back on return.
        /// </summary>
        private int ScrollY => Intent.GetIntExtra("ScrollY", -1);

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.mislistitemview);

            ImageView ImageItem = FindViewById<ImageView>(Resource.Id.ImageItem);

            // 뒤로가기버튼
            Button btnBack = FindViewById<Button>(Resource.Id.btnBack);
            btnPlay = FindViewById<Button>(Resource.Id.btnPlay);
            btnPause = FindViewById<Button>(Resource.Id.btnPause);

            // 재생버튼 중앙하단에 배치
            var viewparam = btnPlay.LayoutParameters as ViewGroup.MarginLayoutParams;
            var framelayoutparam = new FrameLayout.LayoutParams(btnPlay.LayoutParameters);
            // The left margin centres the button, and the top margin places it one bottom margin
            // above ScreenBound.Y. With X 1080, Y 1920, width 200 and bottom margin 150, the
            // button lands at 440, 1770.
            framelayoutparam.SetMargins((ScreenBound.X - viewparam.Width) / 2, ScreenBound.Y - viewparam.BottomMargin, 0, 0);
            btnPlay.LayoutParameters = framelayoutparam;
            btnPlay.RequestLayout();

            // 일시정지버튼 중앙하단에 배치
            viewparam = btnPause.LayoutParameters as ViewGroup.MarginLayoutParams;
            framelayoutparam = new FrameLayout.LayoutParams(btnPause.LayoutParameters);
            framelayoutparam.SetMargins((ScreenBound.X - viewparam.Width) / 2, ScreenBound.Y - viewparam.BottomMargin, 0, 0);
            btnPause.LayoutParameters = framelayoutparam;
            btnPause.RequestLayout();

            // viewparam still holds the pause button's original parameters at this point. The
            // replacement FrameLayout parameters carry a computed top margin instead, so the
            // original bottom margin is cached here for OnConfigurationChanged.
            BottomMargin = viewparam.BottomMargin;

            var sr = Assets.Open(DataSource.ImageData["kr"][Position]);
            var drawable = Android.Graphics.Drawables.Drawable.CreateFromStream(sr, null);
            sr.Close();
            ImageItem.SetImageDrawable(drawable);

            btnBack.Click += (sender, e) =>
            {
                // The player is released before navigating so that the audio stops along with this
                // screen.
                if (mediaPlayer != null)
                {
                    mediaPlayer.Stop();
                    mediaPlayer.Reset();
                    mediaPlayer.Dispose();
                    mediaPlayer = null;
                }

                RunOnUiThread(() =>
                {
                    Intent intent = new Intent(this, typeof(MisListActivity));
                    intent.SetFlags(ActivityFlags.ClearTop);
                    intent.AddFlags(ActivityFlags.NewTask);
                    intent.PutExtra("ScrollY", ScrollY);
                    StartActivity(intent);
                    OverridePendingTransition(Resource.Animation.hold, Resource.Animation.disappear);
                    Finish();
                });
            };

            // 재생버튼
            btnPlay.Click += (sender, e) =>
            {
                // mediaPlayer is null when the item has no MP3 entry, and in that case the button
                // does nothing.
                if (mediaPlayer != null)
                {
                    // 재생 > 일시정지 > 재생 구현을 위한 부분 - 일시정지 상태 체크 후 Start 처리
                    if (IsPlaying)
                        mediaPlayer.Start();
                    else
                        Mp3Setting();

                    btnPlay.Visibility = ViewStates.Gone;
                    btnPause.Visibility = ViewStates.Visible;
                }
            };

            // 일시정지버튼
            btnPause.Click += (sender, e) =>
            {
                // Pause leaves IsPlaying true, so the next Play tap resumes from the same spot
                // with Start instead of reloading the track.
                if (mediaPlayer != null)
                {
                    // 재생 > 일시정지 > 재생 구현을 위한 부분
                    mediaPlayer.Pause();
                    btnPlay.Visibility = ViewStates.Visible;
                    btnPause.Visibility = ViewStates.Gone;
                }
            };

            // The track starts playing as soon as the screen opens.
            Mp3Setting();
        }

        // 화면 회전에 따른 동적 처리를 위한부분
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            // The ConfigChanges setting on the attribute keeps this activity alive through
            // rotation, so the buttons are repositioned here instead of in a new OnCreate.
            // ScreenBound is read again, and the cached BottomMargin is used because the current
            // parameters no longer hold it.
            if (newConfig.Orientation == Android.Content.Res.Orientation.Landscape ||
                newConfig.Orientation == Android.Content.Res.Orientation.Portrait)
            {
                // 재생버튼 중앙하단에 배치
                var viewparam = btnPlay.LayoutParameters as ViewGroup.MarginLayoutParams;
                var framelayoutparam = new FrameLayout.LayoutParams(btnPlay.LayoutParameters);
                // 저장해둔 재생버튼 하단여백 사용
                framelayoutparam.SetMargins((ScreenBound.X - viewparam.Width) / 2, ScreenBound.Y - BottomMargin, 0, 0);
                btnPlay.LayoutParameters = framelayoutparam;
                btnPlay.RequestLayout();

                // 일시정지버튼 중앙하단에 배치
                viewparam = btnPause.LayoutParameters as ViewGroup.MarginLayoutParams;
                framelayoutparam = new FrameLayout.LayoutParams(btnPause.LayoutParameters);
                // 저장해둔 일시정지버튼 하단여백 사용
                framelayoutparam.SetMargins((ScreenBound.X - viewparam.Width) / 2, ScreenBound.Y - BottomMargin, 0, 0);
                btnPause.LayoutParameters = framelayoutparam;
                btnPause.RequestLayout();
            }
        }

        public override void OnBackPressed()
        {
            RunOnUiThread(() =>
            {
                if (mediaPlayer != null)
                {
                    mediaPlayer.Stop();
                    mediaPlayer.Reset();
                    mediaPlayer.Dispose();
                    mediaPlayer = null;
                }

                Intent intent = new Intent(this, typeof(MisListActivity));
                intent.SetFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.NewTask);
                intent.PutExtra("ScrollY", ScrollY);
                StartActivity(intent);
                OverridePendingTransition(Resource.Animation.hold, Resource.Animation.disappear);
                Finish();
            });
        }

        // 화면이 없어질 때 재생중인 mp3 해제
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The field is passed by ref, so the helper can change it as well as the player it
            // refers to.
            Util.ReleaseMediaPlayer(ref mediaPlayer);
        }

        // 공용 mp3파싱 및 재생

        // ListView mp3에서 사용
        private void Mp3Setting()
        {
            // mp3가 재생중일때 다른 페이지 선택된 결과면 기존 mp3 정지
            if (mediaPlayer != null)
            {
                mediaPlayer.Stop();
                mediaPlayer.Reset();
                mediaPlayer.Dispose();
                mediaPlayer = null;
            }

            // A null or empty mp3Data entry leaves mediaPlayer null, so Play and Pause then do
            // nothing, and this method shows neither button.
            if (!System.String.IsNullOrEmpty(DataSource.mp3Data[Position]))
            {
                // 재생 > 일시정지 > 재생 구현을 위한 부분
                IsPlaying = true;
                btnPause.Visibility = ViewStates.Visible;

                mediaPlayer = new MediaPlayer();
                // Completion and Error both set IsPlaying to false and show Play, so the next Play
                // tap calls Mp3Setting and reloads the track from the start.
                mediaPlayer.Completion += (sender, args) =>
                {
                    // 재생 > 일시정지 > 재생 구현을 위한 부분
                    IsPlaying = false;
                    btnPlay.Visibility = ViewStates.Visible;
                    btnPause.Visibility = ViewStates.Gone;

                    mediaPlayer.Stop();
                };
                mediaPlayer.Error += (sender, args) =>
                {
                    // 재생 > 일시정지 > 재생 구현을 위한 부분
                    IsPlaying = false;
                    btnPlay.Visibility = ViewStates.Visible;
                    btnPause.Visibility = ViewStates.Gone;

                    mediaPlayer.Stop();
                };

                // 받은 화면 위치(Intent로 받은 Position값)로 재생할 음원파일 매칭 시킴
                AssetFileDescriptor afd = Assets.OpenFd(DataSource.mp3Data[Position]);
                // The offset and length pick this asset's bytes out of the file behind the
                // descriptor. Prepare then loads the track synchronously on the UI thread before
                // Start.
                mediaPlayer.Reset();
                mediaPlayer.SetDataSource(afd.FileDescriptor, afd.StartOffset, afd.Length);
                afd.Close();
                mediaPlayer.Prepare();
                mediaPlayer.Start();
            }
        }
    }
}
