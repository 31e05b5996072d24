/*
 * Lists every Korean entry of DataSource.ImageData as a rounded, full-width image inside a scroll
 * view. Tapping an image opens MisListViewActivity with that item's index and the current scroll
 * offset. MisListViewActivity sends the offset back when the user returns, and this screen scrolls
 * to it once layout is done. Back goes to MisMainActivity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using Lanraria.CommonCodes;

namespace Lanraria.Activitys.Mis
{
    [Activity(Theme = "@style/Mis_NoActionBar", Label = "새빛공동체", NoHistory = false, Icon = "@drawable/icon", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MisListActivity : MisBaseActivity
    {
        private ScrollView svItem = null;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.mislistview);

            svItem = FindViewById<ScrollView>(Resource.Id.svItem);
            LinearLayout linearLayout = FindViewById<LinearLayout>(Resource.Id.Layout);

            // 뒤로가기버튼
            Button btnBack = FindViewById<Button>(Resource.Id.btnBack);
            btnBack.Click += (sender, e) =>
            {
                RunOnUiThread(() =>
                {
                    Intent intent = new Intent(this, typeof(MisMainActivity));
                    intent.SetFlags(ActivityFlags.ClearTop);
                    intent.AddFlags(ActivityFlags.NewTask);
                    StartActivity(intent);
                    OverridePendingTransition(Resource.Animation.hold, Resource.Animation.disappear);
                    Finish();
                });
            };

            // Each image is loaded from assets and sized to the bound's X by half of X, so 1080
            // gives 1080×540. Each image gets a 70 px top margin, and the last one also gets a 70
            // px bottom margin.
            for (int i = 0; i < DataSource.ImageData["kr"].Count; ++i)
            {
                ImageView imageView = new ImageView(this);
                var sr = Assets.Open(DataSource.ImageData["kr"][i]);
                var drawable = Android.Graphics.Drawables.Drawable.CreateFromStream(sr, null);
                sr.Close();
                imageView.SetImageDrawable(drawable);

                imageView.LayoutParameters = new ViewGroup.LayoutParams(ScreenBound.X, ScreenBound.X / 2);

                LinearLayout.LayoutParams layoutParam = new LinearLayout.LayoutParams(imageView.LayoutParameters);
                if (i < DataSource.ImageData["kr"].Count - 1)
                    layoutParam.SetMargins(0, 70, 0, 0);
                else
                    layoutParam.SetMargins(0, 70, 0, 70);

                var gDrawable = (Android.Graphics.Drawables.GradientDrawable)GetDrawable(Resource.Drawable.round);
                imageView.Background = gDrawable;
                // ClipToOutline makes the image follow the outline of the round background
                // drawable.
                imageView.ClipToOutline = true;
                imageView.LayoutParameters = layoutParam;
                imageView.RequestLayout();

                // The loop index is stored as text in ContentDescription because the click handler
                // reads it back from the sender to know which item was tapped.
                imageView.ContentDescription = i.ToString();

                imageView.Click += (sender, e) =>
                {
                    // runOnUi active to Layout duplicate
                    RunOnUiThread(() =>
                    {
                        var clickedImage = sender as ImageView;
                        Intent intent = new Intent(this, typeof(MisListViewActivity));
                        intent.SetFlags(ActivityFlags.ClearTop);
                        intent.AddFlags(ActivityFlags.NewTask);
                        intent.PutExtra("Position", System.Convert.ToInt32(clickedImage.ContentDescription));
                        // The scroll offset travels to the detail screen so that screen can hand
                        // it back when the user returns.
                        intent.PutExtra("ScrollY", svItem.ScrollY);
                        StartActivity(intent);
                        OverridePendingTransition(Resource.Animation.slide_in_right, Resource.Animation.slide_out_left);
                        Finish();
                    });
                };

                linearLayout.AddView(imageView);
            }

            // Posting delays the scroll until the views added above have been laid out. A value of
            // -1 means no offset came in the Intent, as when this screen is opened from the main
            // menu.
            svItem.Post(() => 
            {
                 if (ScrollY != -1)
                     svItem.ScrollTo(0, ScrollY);
            });
        }

        public override void OnBackPressed()
        {
            RunOnUiThread(() =>
            {
                Intent intent = new Intent(this, typeof(MisMainActivity));
                intent.SetFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.NewTask);
                StartActivity(intent);
                OverridePendingTransition(Resource.Animation.hold, Resource.Animation.disappear);
                Finish();
            });
        }

        /// <summary>
        /// Scroll offset handed back by MisListViewActivity, or -1 when the extra is absent.
        /// </summary>
        private int ScrollY => Intent.GetIntExtra("ScrollY", -1);
    }
}
