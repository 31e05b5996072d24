// Stand-in for the Android device API (Android.Widget): only what the Lanraria app calls.
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public string Text { get; set; }

        internal override string Describe()
        {
            return string.IsNullOrEmpty(Text) ? base.Describe() : "\"" + Text + "\"";
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        internal Drawable Image;

        public ImageView(Context context) : base(context)
        {
        }

        public void SetImageDrawable(Drawable drawable)
        {
            Image = drawable;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source.Width, source.Height)
            {
            }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(ViewGroup.LayoutParams source) : base(source.Width, source.Height)
            {
            }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context)
        {
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast
    {
        readonly Context context;
        readonly string text;

        Toast(Context context, string text)
        {
            this.context = context;
            this.text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            // The duration is ignored here; Android shows a Long toast for longer than a Short
            // one.
            return new Toast(context, text);
        }

        public void Show()
        {
            context.Device.Write("toast", text);
        }

        /// <summary>
        /// Empty here, unlike Android, which hides the toast.
        /// </summary>
        public void Cancel()
        {
        }
    }
}
