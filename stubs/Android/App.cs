// Stand-in for the Android device API (Android.App): only what the Lanraria app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; } = ScreenOrientation.Unspecified;
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : ContextWrapper
    {
        internal Phone.ActivityState State;
        internal bool Finishing;
        Window window;
        bool menuCreated;

        public Activity()
        {
            RequestedOrientation = GetType().GetCustomAttribute<ActivityAttribute>()?.ScreenOrientation ?? ScreenOrientation.Unspecified;
        }

        public Intent Intent { get; set; }

        public Window Window => window ?? (window = new Window(this));

        public IWindowManager WindowManager => new WindowManagerImpl(Device);

        public ScreenOrientation RequestedOrientation { get; set; }

        public void SetContentView(int layoutResID)
        {
            Window.Content.RemoveAllViews();
            LayoutInflater.From(this).Inflate(layoutResID, Window.Content, true);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        public View FindViewById(int id)
        {
            return Window.DecorView.FindViewById<View>(id);
        }

        /// <summary>
        /// The request code is dropped and the intent is started as by StartActivity, so no result
        /// comes back under it; Android hands the code back to OnActivityResult when the started
        /// activity finishes.
        /// </summary>
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            StartActivity(intent);
        }

        /// <summary>
        /// Empty in this stub, so no transition animation is set, unlike Android, which plays the
        /// given enter and exit animations.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        public void Finish()
        {
            Device.Finish(this);
        }

        public void FinishAffinity()
        {
            foreach (Activity activity in Device.Stack.AsEnumerable().Reverse().ToList())
                activity.Finish();
        }

        public void RunOnUiThread(Action action)
        {
            Device.RunOnUiThread(action);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void OnConfigurationChanged(Configuration newConfig)
        {
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }

        public virtual void OnWindowFocusChanged(bool hasFocus)
        {
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        /// <summary>
        /// Always passes a null bundle, so OnCreate never gets saved state here, whereas Android
        /// passes the saved Bundle when it recreates an activity.
        /// </summary>
        internal void PerformCreate()
        {
            OnCreate(null);
        }

        internal virtual void PerformResume()
        {
            OnResume();
            OnWindowFocusChanged(true);
            if (!menuCreated)
            {
                menuCreated = true;
                OnCreateOptionsMenu(new Menu());
            }
        }

        internal virtual void PerformPause()
        {
            OnWindowFocusChanged(false);
            OnPause();
        }

        internal void PerformDestroy()
        {
            OnDestroy();
        }
    }

    public class Service : ContextWrapper
    {
    }

    /// <summary>Registers a service, as Xamarin writes it into the manifest.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
    }

    /// <summary>The intents a service takes, as Xamarin writes them into the manifest.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }

    /// <summary>A dialog window: shown on the device log, its buttons pressed with the `button` command.</summary>
    public class Dialog : Java.Lang.Object
    {
        internal readonly Activity Owner;
        readonly Phone.Device device;
        internal string Title;
        internal string Message;
        internal bool Cancelable = true;
        internal readonly List<(string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons = new List<(string, EventHandler<DialogClickEventArgs>)>();

        internal Dialog(Context context)
        {
            Owner = context as Activity;
            device = context.Device;
        }

        public void SetTitle(string title)
        {
            Title = title;
        }

        public void SetCancelable(bool flag)
        {
            Cancelable = flag;
        }

        /// <summary>
        /// The icon id is ignored in this stub; Android's AlertDialog shows it beside the title.
        /// </summary>
        public void SetIcon(int iconId)
        {
        }

        public void SetMessage(string message)
        {
            Message = message;
        }

        public void Show()
        {
            if (!device.Dialogs.Contains(this))
                device.Dialogs.Add(this);
            device.Write("dialog", Describe());
        }

        internal void AddButton(int index, string text, EventHandler<DialogClickEventArgs> handler)
        {
            Buttons.RemoveAll(b => b.Text == text);
            Buttons.Insert(Math.Min(index, Buttons.Count), (text, handler));
        }

        internal void Press(string text)
        {
            EventHandler<DialogClickEventArgs> handler = Buttons.First(b => b.Text == text).Handler;
            Dismiss();
            handler?.Invoke(this, new DialogClickEventArgs());
        }

        internal void Dismiss()
        {
            device.Dialogs.Remove(this);
        }

        internal string Describe()
        {
            return Title + " | " + Message + " | " + string.Join(" / ", Buttons.Select(b => b.Text));
        }
    }

    public class AlertDialog : Dialog
    {
        internal AlertDialog(Context context) : base(context)
        {
        }

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler)
        {
            AddButton(0, text, handler);
        }

        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler)
        {
            AddButton(1, text, handler);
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

    public enum PopBackStackFlags
    {
        None = 0,
        Inclusive = 1
    }

    public abstract class ActionBar
    {
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000
    }

    public class PendingIntent
    {
        internal Intent Intent;

        /// <summary>
        /// The request code and flags are ignored here, so a OneShot intent can be used more than
        /// once, unlike on Android.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent { Intent = intent };
        }
    }

    public class Notification
    {
        internal int Id;
        internal string Title;
        internal string Text;
        internal PendingIntent ContentIntent;

        public class Builder
        {
            readonly Notification notification = new Notification();

            /// <summary>
            /// The channel id is ignored here, while Android files the notification under that
            /// channel.
            /// </summary>
            public Builder(Context context, string channelId)
            {
            }

            public Builder SetContentTitle(string title)
            {
                notification.Title = title;
                return this;
            }

            /// <summary>
            /// Ignored in this stub; Android requires a small icon to show a notification.
            /// </summary>
            public Builder SetSmallIcon(int icon)
            {
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.Text = text;
                return this;
            }

            /// <summary>
            /// Ignored here, unlike Android, which removes an auto-cancel notification when it is
            /// tapped.
            /// </summary>
            public Builder SetAutoCancel(bool autoCancel)
            {
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                notification.ContentIntent = intent;
                return this;
            }

            public Notification Build()
            {
                return notification;
            }
        }
    }

    public class NotificationManager
    {
        readonly Context context;

        public static NotificationManager FromContext(Context context)
        {
            return new NotificationManager(context);
        }

        NotificationManager(Context context)
        {
            this.context = context;
        }

        public void Notify(int id, Notification notification)
        {
            notification.Id = id;
            context.Device.Notifications.Add(notification);
            context.Device.Write("notification", id + " " + notification.Title + " | " + notification.Text);
        }
    }
}
