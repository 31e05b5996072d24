// Stand-in for the Android device API (AndroidX: AppCompat, Core, DrawerLayout, Fragment, ViewPager): only what the Lanraria app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : FragmentActivity
    {
        ActionBar actionBar;

        /// <summary>
        /// Always gives an action bar, created on first use; AndroidX returns null when the theme
        /// has no action bar and no toolbar has been set.
        /// </summary>
        public ActionBar SupportActionBar => actionBar ?? (actionBar = new WindowActionBar(this));

        /// <summary>
        /// The toolbar is ignored in this stub, whereas AndroidX makes it the activity's action
        /// bar.
        /// </summary>
        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
        }
    }

    public abstract class ActionBar
    {
        /// <summary>
        /// Does nothing here, so a custom view shows whatever the flag; AndroidX shows the custom
        /// view only while this flag is true.
        /// </summary>
        public void SetDisplayShowCustomEnabled(bool showCustom)
        {
        }

        /// <summary>Inflates the layout into the window's action-bar area, in place of the one before.</summary>
        public abstract void SetCustomView(int resId);

        public float Elevation { get; set; }

        public void Show()
        {
        }
    }

    internal class WindowActionBar : ActionBar
    {
        readonly Android.App.Activity activity;

        internal WindowActionBar(Android.App.Activity activity)
        {
            this.activity = activity;
        }

        public override void SetCustomView(int resId)
        {
            activity.Window.ActionBarArea.RemoveAllViews();
            LayoutInflater.From(activity).Inflate(resId, activity.Window.ActionBarArea, true);
        }
    }

    public class AlertDialog : Android.App.Dialog
    {
        internal AlertDialog(Context context) : base(context)
        {
        }

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            AddButton(-1 - whichButton, text, handler);
        }

        public class Builder
        {
            readonly Context context;

            public Builder(Context context)
            {
                this.context = context;
            }

            public AlertDialog Create()
            {
                return new AlertDialog(context);
            }
        }
    }

    public class ActionBarDrawerToggle : Java.Lang.Object, AndroidX.DrawerLayout.Widget.DrawerLayout.IDrawerListener
    {
        /// <summary>The toolbar's navigation button opens the drawer.</summary>
        public ActionBarDrawerToggle(Android.App.Activity activity, AndroidX.DrawerLayout.Widget.DrawerLayout drawerLayout, AndroidX.AppCompat.Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            // Any click on the toolbar opens the drawer and nothing here closes it; in AndroidX
            // only the navigation button reacts, and it toggles the drawer open or closed.
            toolbar.Click += (sender, e) => drawerLayout.Opened = true;
        }

        public void SyncState()
        {
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }
    }
}

namespace AndroidX.AppCompat.View.Menu
{
    // The app imports this namespace and uses nothing from it.
    internal static class Imported
    {
    }
}

namespace AndroidX.CoordinatorLayout.Widget
{
    // The app imports this namespace and uses nothing from it.
    internal static class Imported
    {
    }
}

namespace AndroidX.Core.App
{
    // The app imports this namespace and uses nothing from it.
    internal static class Imported
    {
    }
}

namespace AndroidX.Core.Content
{
    // The app imports this namespace and uses nothing from it.
    internal static class Imported
    {
    }
}

namespace AndroidX.Core.Text
{
    // The app imports this namespace and uses nothing from it.
    internal static class Imported
    {
    }
}

namespace AndroidX.Core.Widget
{
    // The app imports this namespace and uses nothing from it.
    internal static class Imported
    {
    }
}

namespace AndroidX.Core.View
{
    public static class ViewCompat
    {
        /// <summary>
        /// Ignored in this stub; AndroidX sets the view's elevation.
        /// </summary>
        public static void SetElevation(Android.Views.View view, float elevation)
        {
        }
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    /// <summary>Its navigation drawer shows only while it is open.</summary>
    public class DrawerLayout : ViewGroup
    {
        internal bool Opened;

        public DrawerLayout(Context context) : base(context)
        {
        }

        /// <summary>
        /// The listener is dropped, so it hears of no slide, open or close, unlike AndroidX.
        /// </summary>
        public void AddDrawerListener(IDrawerListener listener)
        {
        }

        public void CloseDrawers()
        {
            Opened = false;
        }

        internal override IEnumerable<View> ShownChildren()
        {
            return Children.Where(child => Opened || !(child is Google.Android.Material.Navigation.NavigationView)).ToList();
        }

        internal override string Describe()
        {
            return Opened ? "drawer open" : "drawer closed";
        }

        public interface IDrawerListener
        {
        }
    }
}

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Android.App.Activity
    {
        FragmentManager fragments;

        public FragmentManager SupportFragmentManager => fragments ?? (fragments = new FragmentManager(this));

        /// <summary>Back pops the fragment back stack if it has entries, else finishes.</summary>
        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.PopBackStackImmediate())
                base.OnBackPressed();
        }

        internal override void PerformResume()
        {
            base.PerformResume();
            foreach (Fragment fragment in SupportFragmentManager.Fragments)
                fragment.PerformResume();
        }

        internal override void PerformPause()
        {
            foreach (Fragment fragment in SupportFragmentManager.Fragments)
                fragment.PerformPause();
            base.PerformPause();
        }

        /// <summary>The activity's fragments are destroyed with it.</summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            foreach (Fragment fragment in SupportFragmentManager.Fragments.Reverse())
                SupportFragmentManager.Remove(fragment);
        }
    }

    public class Fragment : Java.Lang.Object
    {
        internal string Tag;
        internal bool Resumed;

        public Fragment()
        {
        }

        public FragmentActivity Activity { get; internal set; }

        public Bundle Arguments { get; set; }

        public View View { get; internal set; }

        public FragmentManager FragmentManager { get; internal set; }

        /// <summary>
        /// Before the fragment is added, this throws NullReferenceException; AndroidX throws
        /// IllegalStateException for a fragment not attached to a context.
        /// </summary>
        public Resources Resources => Activity.Resources;

        public int Id { get; internal set; }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnConfigurationChanged(Configuration newConfig)
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnDestroy()
        {
        }

        internal void PerformResume()
        {
            if (Resumed)
                return;
            Resumed = true;
            OnResume();
        }

        internal void PerformPause()
        {
            if (!Resumed)
                return;
            Resumed = false;
            OnPause();
        }
    }

    /// <summary>Fragments of one activity, with the back stack; a commit runs at once.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;

        readonly FragmentActivity activity;
        readonly List<Fragment> added = new List<Fragment>();
        readonly List<(string Name, int Id, List<Op> Ops)> backStack = new List<(string, int, List<Op>)>();
        int nextId;

        internal FragmentManager(FragmentActivity activity)
        {
            this.activity = activity;
        }

        internal IEnumerable<string> Tags => added.Select(f => f.Tag).Where(t => t != null && !t.StartsWith("android:"));

        public IList<Fragment> Fragments => added.ToList();

        public Fragment FindFragmentByTag(string tag)
        {
            return added.LastOrDefault(f => f.Tag == tag);
        }

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction(this);
        }

        public bool PopBackStackImmediate()
        {
            return Pop(null, -1, 0);
        }

        public bool PopBackStackImmediate(string name, int flags)
        {
            return Pop(name, -1, flags);
        }

        public bool PopBackStackImmediate(int id, int flags)
        {
            return Pop(null, id, flags);
        }

        bool Pop(string name, int id, int flags)
        {
            int index;
            bool inclusive = (flags & PopBackStackInclusive) != 0;
            if (name == null && id < 0)
                index = inclusive ? 0 : backStack.Count - 1;
            else
            {
                Func<(string Name, int Id, List<Op> Ops), bool> match = r => name != null ? r.Name == name : r.Id == id;
                index = backStack.FindLastIndex(r => match(r));
                if (index < 0)
                    return false;
                if (inclusive)
                    while (index > 0 && match(backStack[index - 1]))
                        index--;
                else
                    index++;
            }
            if (index < 0 || index >= backStack.Count)
                return false;
            while (backStack.Count > index)
            {
                List<Op> ops = backStack[backStack.Count - 1].Ops;
                backStack.RemoveAt(backStack.Count - 1);
                foreach (Op op in Enumerable.Reverse(ops))
                {
                    if (op.Add)
                        Remove(op.Fragment);
                    else
                        Add(op);
                }
            }
            return true;
        }

        /// <summary>
        /// The operations run at once, inside Commit; AndroidX Commit only schedules the
        /// transaction to run later on the main thread.
        /// </summary>
        internal int Commit(List<Op> ops, string backStackName, bool addToBackStack)
        {
            foreach (Op op in ops)
            {
                if (op.Add)
                    Add(op);
                else
                    Remove(op.Fragment);
            }
            if (!addToBackStack)
                return -1;
            backStack.Add((backStackName, nextId, ops));
            return nextId++;
        }

        void Add(Op op)
        {
            Fragment fragment = op.Fragment;
            // A fragment that is already added is silently skipped here; AndroidX throws
            // IllegalStateException for it.
            if (added.Contains(fragment))
                return;
            fragment.Tag = op.Tag;
            fragment.Id = op.ContainerId;
            fragment.Activity = activity;
            fragment.FragmentManager = this;
            added.Add(fragment);
            fragment.OnCreate(null);
            ViewGroup container = activity.FindViewById(op.ContainerId) as ViewGroup;
            View view = fragment.OnCreateView(LayoutInflater.From(activity), container, null);
            fragment.View = view;
            if (view != null)
            {
                container.AddView(view);
                fragment.OnViewCreated(view, null);
            }
            if (activity.State == Phone.ActivityState.Resumed)
                fragment.PerformResume();
        }

        internal void Remove(Fragment fragment)
        {
            if (fragment == null || !added.Remove(fragment))
                return;
            fragment.PerformPause();
            fragment.View?.Parent?.RemoveView(fragment.View);
            fragment.OnDestroy();
        }

        internal class Op
        {
            internal bool Add;
            internal Fragment Fragment;
            internal int ContainerId;
            internal string Tag;
        }
    }

    public class FragmentTransaction
    {
        readonly FragmentManager manager;
        readonly List<FragmentManager.Op> ops = new List<FragmentManager.Op>();
        string backStackName;
        bool addToBackStack;

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            ops.Add(new FragmentManager.Op { Add = true, Fragment = fragment, ContainerId = containerViewId, Tag = tag });
            return this;
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            // AndroidX dereferences the fragment at once.
            if (fragment == null)
                throw new NullReferenceException("Attempt to read from field 'FragmentManager Fragment.mFragmentManager' on a null object reference");
            ops.Add(new FragmentManager.Op { Fragment = fragment });
            return this;
        }

        /// <summary>
        /// Both animations are ignored, while AndroidX plays them as fragments enter and leave.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit)
        {
            return this;
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            addToBackStack = true;
            backStackName = name;
            return this;
        }

        public int Commit()
        {
            return manager.Commit(ops, backStackName, addToBackStack);
        }
    }

    /// <summary>Pages are fragments added to the pager, tagged by pager id and item id.</summary>
    public abstract class FragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        readonly FragmentManager manager;

        public FragmentPagerAdapter(FragmentManager fm)
        {
            manager = fm;
        }

        public abstract Fragment GetItem(int position);

        public virtual long GetItemId(int position)
        {
            return position;
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            string name = "android:switcher:" + container.Id + ":" + GetItemId(position);
            Fragment fragment = manager.FindFragmentByTag(name);
            if (fragment == null)
            {
                fragment = GetItem(position);
                manager.BeginTransaction().Add(container.Id, fragment, name).Commit();
            }
            return fragment;
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object)
        {
            return ((Fragment)@object).View == view;
        }
    }

    /// <summary>Pages are fragments added to the pager, one per position.</summary>
    public abstract class FragmentStatePagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        readonly FragmentManager manager;
        readonly Dictionary<int, Fragment> pages = new Dictionary<int, Fragment>();

        public FragmentStatePagerAdapter(FragmentManager fm)
        {
            manager = fm;
        }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (!pages.TryGetValue(position, out Fragment fragment))
            {
                fragment = pages[position] = GetItem(position);
                manager.BeginTransaction().Add(container.Id, fragment, null).Commit();
            }
            return fragment;
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object)
        {
            return ((Fragment)@object).View == view;
        }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return null;
        }

        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
        }

        public virtual int GetItemPosition(Java.Lang.Object @object)
        {
            return -1;
        }

        [Obsolete("use InstantiateItem(ViewGroup, int)")]
        public virtual Java.Lang.Object InstantiateItem(View container, int position)
        {
            throw new NotSupportedException("Required method instantiateItem was not overridden");
        }

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
#pragma warning disable CS0618
            return InstantiateItem((View)container, position);
#pragma warning restore CS0618
        }

        public virtual bool IsViewFromObject(View view, Java.Lang.Object @object)
        {
            return false;
        }

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
        }
    }

    /// <summary>Pages of an adapter: at the first layout, then at each page change, the current one and one on each side are
    /// instantiated; only the current one is shown.</summary>
    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        int current;
        bool laidOut;
        readonly Dictionary<int, Java.Lang.Object> items = new Dictionary<int, Java.Lang.Object>();
        readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();

        public ViewPager(Context context) : base(context)
        {
        }

        public PagerAdapter Adapter
        {
            get { return adapter; }
            set
            {
                adapter = value;
                items.Clear();
                current = 0;
                laidOut = false;
                Post(Populate);
            }
        }

        public int CurrentItem
        {
            get { return current; }
            set { SetCurrentItem(value, true); }
        }

        /// <summary>
        /// smoothScroll is ignored and the page changes at once, and no OnPageScrolled or
        /// OnPageScrollStateChanged call is made; AndroidX reports the scroll through them.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null)
                return;
            item = Math.Max(0, Math.Min(item, adapter.Count - 1));
            if (item == current)
                return;
            current = item;
            if (laidOut)
                Populate();
            foreach (IOnPageChangeListener listener in listeners.ToList())
                listener.OnPageSelected(item);
        }

        /// <summary>
        /// The transformer is never called; AndroidX applies it to each page as the pages scroll.
        /// </summary>
        public void SetPageTransformer(bool reverseDrawingOrder, IPageTransformer transformer)
        {
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener)
        {
            listeners.Add(listener);
        }

        /// <summary>
        /// Pages never leave the dictionary and DestroyItem is never called, so pages build up;
        /// AndroidX destroys pages beyond the offscreen limit, one on each side by default.
        /// </summary>
        void Populate()
        {
            if (adapter == null || adapter.Count == 0)
                return;
            laidOut = true;
            for (int position = Math.Max(0, current - 1); position <= Math.Min(adapter.Count - 1, current + 1); position++)
                if (!items.ContainsKey(position))
                    items[position] = adapter.InstantiateItem(this, position);
            adapter.SetPrimaryItem(this, current, items[current]);
        }

        internal override IEnumerable<View> ShownChildren()
        {
            if (adapter == null || !items.TryGetValue(current, out Java.Lang.Object page))
                return Enumerable.Empty<View>();
            return Children.Where(child => adapter.IsViewFromObject(child, page)).ToList();
        }

        public interface IOnPageChangeListener
        {
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);

            void OnPageScrollStateChanged(int state);

            void OnPageSelected(int position);
        }

        public interface IPageTransformer
        {
            void TransformPage(View page, float position);
        }
    }
}
