/*
 * Base activity that exposes the default display's size as a Point and its metrics as
 * DisplayMetrics, each rebuilt by a fresh query on every property read. After base disposal it
 * forces a full garbage collection.
 */
using Android.Graphics;
using Android.OS;
using Android.Util;
using AndroidX.AppCompat.App;

namespace Lanraria.CommonCodes
{
    public class MisBaseActivity : AppCompatActivity
    {
        public Point ScreenBound
        {
            get
            {
                Point screenBound = new Point();
                // Fills the new Point in place with no caching, so a rotation is reflected on the
                // next read.
                WindowManager.DefaultDisplay.GetSize(screenBound);
                return screenBound;
            }
        }

        public DisplayMetrics ScreenMetrics
        {
            get
            {
                DisplayMetrics outMetrics = new DisplayMetrics();
                WindowManager.DefaultDisplay.GetMetrics(outMetrics);
                return outMetrics;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            System.GC.Collect(System.GC.MaxGeneration);
        }
    }
}
