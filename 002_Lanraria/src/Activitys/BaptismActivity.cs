/*
 * Android activity whose OnCreate only runs the base setup and sets no content view.
 */
using Android.App;
using Android.OS;

namespace Lanraria.Activitys
{
    [Activity(Label = "BaptismActivity")]
    public class BaptismActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
    }
}
