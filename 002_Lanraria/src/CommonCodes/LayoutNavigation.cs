/*
 * Static helpers that push and pop full-screen fragments on an AppCompat activity's support
 * fragment manager. A push creates a fragment of type T by reflection and adds it over the
 * activity's content container under a tag. It records the transaction on the back stack under
 * that same tag and plays the slide-up/slide-down animation pair. The removal methods take either
 * the fragment instance or that tag and remove it without a back-stack entry, using either the
 * vertical or the left-right animation pair. Commit schedules each transaction rather than running
 * it immediately.
 */
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;

namespace Lanraria.CommonCodes
{
    public class LayoutNavigation
    {
        /// <summary>
        /// 베이스 페이지 이동(프레그먼트)
        /// </summary>
        public static void BaseFragmentMove<T>(AppCompatActivity activity, string tag)
        {
            // T must be a Fragment subclass with a public parameterless constructor; otherwise
            // CreateInstance or the cast throws.
            Fragment fragment = (Fragment)System.Activator.CreateInstance(typeof(T));

            FragmentTransaction fragmentTransaction = activity.SupportFragmentManager.BeginTransaction();
            fragmentTransaction.SetCustomAnimations(Resource.Animation.animation_slideup, Resource.Animation.animation_slidedown);
            // Add rather than Replace keeps earlier fragments in the content container underneath.
            // The tag is what BaseRemoveFragment(activity, tag) looks up later.
            fragmentTransaction.Add(Android.Resource.Id.Content, fragment, tag);
            // The back-stack entry lets the Back key undo this add.
            fragmentTransaction.AddToBackStack(tag);
            fragmentTransaction.Commit();
        }

        /// <summary>
        /// 베이스 페이지 이동(프레그먼트)
        /// </summary>
        public static void BaseFragmentMove<T>(AppCompatActivity activity, Bundle bundle, string tag)
        {
            Fragment fragment = (Fragment)System.Activator.CreateInstance(typeof(T));

            // Arguments must be set before the fragment is added and committed.
            fragment.Arguments = bundle;

            FragmentTransaction fragmentTransaction = activity.SupportFragmentManager.BeginTransaction();
            fragmentTransaction.SetCustomAnimations(Resource.Animation.animation_slideup, Resource.Animation.animation_slidedown);
            fragmentTransaction.Add(Android.Resource.Id.Content, fragment, tag);
            fragmentTransaction.AddToBackStack(tag);
            fragmentTransaction.Commit();
        }

        /// <summary>
        /// 베이스 프레그먼트 삭제
        /// </summary>
        public static void BaseRemoveFragment(AppCompatActivity activity, Fragment fragment)
        {
            FragmentTransaction fragmentTransaction = activity.SupportFragmentManager.BeginTransaction();
            fragmentTransaction.SetCustomAnimations(Resource.Animation.animation_slideup, Resource.Animation.animation_slidedown);
            // There is no AddToBackStack here, so Back does not restore the removed fragment.
            fragmentTransaction.Remove(fragment);
            fragmentTransaction.Commit();
        }

        /// <summary>
        /// 베이스 프레그먼트 삭제
        /// </summary>
        public static void BaseRemoveFragment(AppCompatActivity activity, string tag)
        {
            Fragment fragment = activity.SupportFragmentManager.FindFragmentByTag(tag);
            if (fragment == null) // 이미 삭제되었거나 추가되지 않은 프레그먼트
                return;

            FragmentTransaction fragmentTransaction = activity.SupportFragmentManager.BeginTransaction();
            fragmentTransaction.SetCustomAnimations(Resource.Animation.animation_slideup, Resource.Animation.animation_slidedown);
            fragmentTransaction.Remove(fragment);
            fragmentTransaction.Commit();
        }

        /// <summary>
        /// 베이스 프레그먼트 삭제(좌우스크롤)
        /// </summary>
        public static void BaseRemoveAniRightAndLeftFragment(AppCompatActivity activity, Fragment fragment)
        {
            FragmentTransaction fragmentTransaction = activity.SupportFragmentManager.BeginTransaction();
            // Uses the left-right animation pair instead of the slide-up/slide-down pair;
            // otherwise this matches BaseRemoveFragment.
            fragmentTransaction.SetCustomAnimations(Resource.Animation.animation_slidelefleft, Resource.Animation.animation_sliderightout);
            fragmentTransaction.Remove(fragment);
            fragmentTransaction.Commit();
        }

        /// <summary>
        /// 베이스 프레그먼트 삭제(좌우스크롤)
        /// </summary>
        public static void BaseRemoveAniRightAndLeftFragment(AppCompatActivity activity, string tag)
        {
            Fragment fragment = activity.SupportFragmentManager.FindFragmentByTag(tag);
            if (fragment == null) // 이미 삭제되었거나 추가되지 않은 프레그먼트
                return;

            FragmentTransaction fragmentTransaction = activity.SupportFragmentManager.BeginTransaction();
            fragmentTransaction.SetCustomAnimations(Resource.Animation.animation_slidelefleft, Resource.Animation.animation_sliderightout);
            fragmentTransaction.Remove(fragment);
            fragmentTransaction.Commit();
        }
    }
}
