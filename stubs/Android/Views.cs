// Stand-in for the Android device API (Android.Views, Android.Views.Animations): only what the Lanraria app calls.
// Views are a plain model: id, visibility, click, text, scroll and children; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        internal readonly Context Context;
        internal ViewGroup Parent;
        internal string Layout;

        public View(Context context)
        {
            Context = context;
        }

        public int Id { get; set; }

        public ViewStates Visibility { get; set; }

        public bool Activated { get; set; }

        public bool Clickable { get; set; }

        public float Alpha { get; set; } = 1;

        public float TranslationX { get; set; }

        public float ScaleX { get; set; } = 1;

        public float ScaleY { get; set; } = 1;

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public string ContentDescription { get; set; }

        public Drawable Background { get; set; }

        public bool ClipToOutline { get; set; }

        public bool HorizontalScrollBarEnabled { get; set; }

        public StatusBarVisibility SystemUiVisibility { get; set; }

        /// <summary>
        /// In Android, Width is the measured size in pixels after layout. This stub returns the
        /// layout width only when it is positive, and 0 for match_parent (-1), wrap_content (-2) or
        /// no LayoutParameters. Height below works the same way.
        /// </summary>
        public int Width => LayoutParameters != null && LayoutParameters.Width > 0 ? LayoutParameters.Width : 0;

        public int Height => LayoutParameters != null && LayoutParameters.Height > 0 ? LayoutParameters.Height : 0;

        public int ScrollY { get; private set; }

        public event EventHandler Click;

        /// <summary>
        /// Every view returns false here, while Android's View consumes touches on a clickable
        /// view.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)Find(id);
        }

        internal virtual View Find(int id)
        {
            return Id == id ? this : null;
        }

        public void SetBackgroundColor(Color color)
        {
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        public void SetFitsSystemWindows(bool fitSystemWindows)
        {
        }

        public void SetLayerType(LayerType layerType, Paint paint)
        {
        }

        public void RequestLayout()
        {
        }

        public bool Post(Action action)
        {
            Context.Device.Post(action);
            return true;
        }

        public void ScrollTo(int x, int y)
        {
            // Only the y offset is kept and x is ignored, while Android scrolls both axes.
            ScrollY = y;
        }

        internal void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The children the user sees (a pager shows only its current page).</summary>
        internal virtual IEnumerable<View> ShownChildren()
        {
            return Enumerable.Empty<View>();
        }

        /// <summary>What the `screen` command shows of this view besides its id and type.</summary>
        internal virtual string Describe()
        {
            return ScrollY != 0 ? "scrollY=" + ScrollY : null;
        }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public void AddView(View child)
        {
            // A child that already has a parent is moved here from that parent, while Android
            // throws IllegalStateException for such a child.
            child.Parent?.RemoveView(child);
            Children.Add(child);
            child.Parent = this;
        }

        public void AddView(View child, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView(child);
        }

        public void RemoveView(View view)
        {
            if (view != null && Children.Remove(view))
                view.Parent = null;
        }

        internal void RemoveAllViews()
        {
            foreach (View child in Children.ToList())
                RemoveView(child);
        }

        internal override View Find(int id)
        {
            return base.Find(id) ?? Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
        }

        internal override IEnumerable<View> ShownChildren()
        {
            return Children.ToList();
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;

            public int Width;
            public int Height;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public int LeftMargin;
            public int TopMargin;
            public int RightMargin;
            public int BottomMargin;

            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    public class LayoutInflater
    {
        readonly Context context;

        LayoutInflater(Context context)
        {
            this.context = context;
        }

        internal static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        /// <summary>Builds the views of Resources/layout/&lt;name&gt;.xml; element names are view classes, android:id names an id.</summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            // The layout is read as a plain XML file at a path the device gives, not as a compiled
            // resource, and Create reads only the id, visibility, text, width and height
            // attributes.
            XElement element = XDocument.Load(context.Device.ResourcePath("layout", 0, resource)).Root;
            View view = Create(element, root);
            view.Layout = context.Device.NameOf(0, resource);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        View Create(XElement element, ViewGroup parent)
        {
            View view = (View)Activator.CreateInstance(ViewClass(element.Name.LocalName), context);
            string id = (string)element.Attribute(android + "id");
            if (id != null)
                view.Id = context.Device.Names[1][id.Substring(id.IndexOf('/') + 1)];
            string visibility = (string)element.Attribute(android + "visibility");
            if (visibility != null)
                view.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (view is TextView text)
                text.Text = (string)element.Attribute(android + "text");
            int width = Size((string)element.Attribute(android + "layout_width"));
            int height = Size((string)element.Attribute(android + "layout_height"));
            if (parent is FrameLayout)
                view.LayoutParameters = new FrameLayout.LayoutParams(width, height);
            else if (parent is LinearLayout)
                view.LayoutParameters = new LinearLayout.LayoutParams(new ViewGroup.LayoutParams(width, height));
            else if (parent != null)
                view.LayoutParameters = new ViewGroup.MarginLayoutParams(width, height);
            foreach (XElement child in element.Elements())
                ((ViewGroup)view).AddView(Create(child, (ViewGroup)view));
            return view;
        }

        static int Size(string value)
        {
            // A size such as "48dp" keeps only its leading digits, giving 48 with no density
            // conversion, while Android turns dp into pixels.
            return value == "match_parent" ? -1 : value == "wrap_content" || value == null ? -2 : int.Parse(new string(value.TakeWhile(char.IsDigit).ToArray()));
        }

        static Type ViewClass(string name)
        {
            Type[] types = typeof(View).Assembly.GetTypes();
            if (!name.Contains('.'))
                return types.First(t => t.Name == name && (t.Namespace == "Android.Widget" || t.Namespace == "Android.Webkit" || t.Namespace == "Android.Views"));
            string bound = name.StartsWith("com.google.") ? name.Substring(4) : name;
            return types.First(t => string.Equals(t.FullName, bound, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class Window : Java.Lang.Object
    {
        internal readonly FrameLayout Decor;
        internal readonly FrameLayout ActionBarArea;
        internal readonly FrameLayout Content;

        internal Window(Context context)
        {
            Decor = new FrameLayout(context);
            ActionBarArea = new FrameLayout(context);
            Content = new FrameLayout(context) { Id = Android.Resource.Id.Content };
            Decor.AddView(ActionBarArea);
            Decor.AddView(Content);
        }

        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        public View DecorView => Decor;

        public void AddFlags(WindowManagerFlags flags)
        {
            Attributes.Flags |= flags;
        }

        public void ClearFlags(WindowManagerFlags flags)
        {
            Attributes.Flags &= ~flags;
        }

        public void SetStatusBarColor(Color color)
        {
        }
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(-1, -1)
        {
        }

        public WindowManagerFlags Flags { get; set; }
    }

    [Flags]
    public enum WindowManagerFlags
    {
        LayoutInScreen = 0x100,
        Fullscreen = 0x400,
        LayoutInsetDecor = 0x10000,
        SplitTouch = 0x800000,
        HardwareAccelerated = 0x1000000,
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000)
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    internal class WindowManagerImpl : IWindowManager
    {
        readonly Phone.Device device;

        internal WindowManagerImpl(Phone.Device device)
        {
            this.device = device;
        }

        public Display DefaultDisplay => new Display(device);
    }

    public class Display
    {
        readonly Phone.Device device;

        internal Display(Phone.Device device)
        {
            this.device = device;
        }

        public void GetSize(Point outSize)
        {
            DisplayMetrics metrics = device.Metrics();
            outSize.X = metrics.WidthPixels;
            outSize.Y = metrics.HeightPixels;
        }

        public void GetMetrics(DisplayMetrics outMetrics)
        {
            DisplayMetrics metrics = device.Metrics();
            outMetrics.WidthPixels = metrics.WidthPixels;
            outMetrics.HeightPixels = metrics.HeightPixels;
            outMetrics.Density = metrics.Density;
            outMetrics.Xdpi = metrics.Xdpi;
            outMetrics.Ydpi = metrics.Ydpi;
        }
    }

    public class MotionEvent
    {
        internal bool Down;
        internal float X;
        internal float Y;
        internal float Velocity;

        public float GetX()
        {
            return X;
        }

        public float GetY()
        {
            return Y;
        }
    }

    public class GestureDetector
    {
        readonly IOnGestureListener listener;
        MotionEvent down;

        public GestureDetector(Context context, IOnGestureListener listener)
        {
            this.listener = listener;
        }

        /// <summary>A down then an up with speed makes a fling.</summary>
        public bool OnTouchEvent(MotionEvent e)
        {
            if (e.Down)
            {
                down = e;
                return true;
            }
            // Any event after a down goes to OnFling, with the event's Velocity as velocityX and 0
            // as velocityY. Android's detector works out the velocity from the motion and flings
            // only on an up faster than a minimum speed.
            return down != null && listener.OnFling(down, e, e.Velocity, 0);
        }

        public interface IOnGestureListener
        {
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
        }

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
        {
            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
            {
                return false;
            }
        }
    }

    public interface IMenu
    {
    }

    internal class Menu : IMenu
    {
    }

    public interface IMenuItem
    {
        IMenuItem SetChecked(bool @checked);
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum LayerType
    {
        None = 0,
        Software = 1,
        Hardware = 2
    }

    public enum StatusBarVisibility
    {
        Visible = 0
    }

    public enum SystemUiFlags
    {
        Visible = 0
    }

    namespace Animations
    {
        // The app imports this namespace and uses nothing from it.
        internal static class Imported
        {
        }
    }
}
