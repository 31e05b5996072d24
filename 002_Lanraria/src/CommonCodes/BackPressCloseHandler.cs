/*
 * Implements press-back-twice-to-exit for one activity: the first back press stores a millisecond
 * timestamp and shows a short toast, and a second press within 2750 ms of that stamp finishes the
 * activity and cancels the toast.
 */
using Android.App;
using Android.Widget;
using AndroidX.AppCompat.App;
using System;

namespace Lanraria.CommonCodes
{
    public class BackPressCloseHandler
    {
        /// <summary>
        /// Holds the toast shown by showGuide so that the closing press can cancel it.
        /// </summary>
        private Toast toast;
        private Activity activity;
        private long backKeyPressedTime = 0;
        private readonly DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public BackPressCloseHandler(Activity context)
        {
            this.activity = context;
        }
        public void onBackPressed()
        {
            // Example: a press at 10,000 ms is stored, a press at 12,000 ms is within 12,750 and
            // closes, and a press at 13,000 ms starts over. The stored time starts at 0, so the
            // first press always takes this branch.
            if (currentTimeMillis() > backKeyPressedTime + 2750)
            {
                backKeyPressedTime = currentTimeMillis();
                showGuide();
            }
            else if (currentTimeMillis() <= backKeyPressedTime + 2750)
            {
                activity.Finish();
                toast.Cancel();
            }
        }
        public void showGuide()
        {
            toast = Toast.MakeText(activity, "한번더 뒤로가기를 누르면 종료됩니다.", ToastLength.Short);
            toast.Show();
        }
        private long currentTimeMillis()
        {
            DateTime t = DateTime.UtcNow;
            // Milliseconds since the Unix epoch, taken from the UTC clock.
            TimeSpan span = (t - Jan1st1970);
            return (long)span.TotalMilliseconds;
        }
    }
}
