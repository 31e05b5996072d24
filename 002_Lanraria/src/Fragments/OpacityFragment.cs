/*
 * Supplies the translucent overlay the other fragments add before the menu: its inner LinearLayout
 * is drawn at 40% opacity, and both it and the root are clickable so taps do not reach the screen
 * behind.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;

namespace Lanraria.Fragments
{
    public class OpacityFragment : AndroidX.Fragment.App.Fragment
    {
        View opView = null;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
        Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.opacityLayout, container, false);
            LinearLayout op = view.FindViewById<LinearLayout>(Resource.Id.opactiylayout);
            op.Alpha = 0.4f;
            op.Clickable = true;
            view.Clickable = true;
            opView = view;
            return view;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            System.GC.Collect(System.GC.MaxGeneration);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            if (opView != null)
            {
                opView.Dispose();
                opView = null;
            }
            // Runs after the kept view is disposed and cleared; Dispose also forces a full garbage
            // collection.
            Dispose(true);
        }
    }
}
