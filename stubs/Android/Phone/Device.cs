// Stand-in for the Android device itself: one phone with one UI thread, the activity stack, the device log
// and the settings a user can change. The app's code runs on it unchanged; stubs/Device and the tests drive it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;

namespace Phone
{
    public partial class Device
    {
        public static Device Current { get; private set; }

        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly object gate = new object();
        readonly Thread uiThread;
        int pending;

        internal readonly Assembly App;
        internal readonly string Folder;
        internal readonly Dictionary<string, int>[] Names;
        internal readonly Dictionary<string, string> Strings = new Dictionary<string, string>();
        internal readonly List<Activity> Stack = new List<Activity>();
        internal readonly List<Dialog> Dialogs = new List<Dialog>();
        internal readonly List<Notification> Notifications = new List<Notification>();
        internal readonly List<Android.Media.MediaPlayer> Players = new List<Android.Media.MediaPlayer>();
        internal readonly Dictionary<string, string[]> Installed = new Dictionary<string, string[]>();
        internal readonly Context Application;
        internal string Clip;
        bool started;

        /// <summary>Network on (LTE / Wi-fi) or off.</summary>
        public bool Network { get; set; } = true;

        /// <summary>Milliseconds a network audio stream takes to buffer before it can play.</summary>
        public int Buffering { get; set; } = 1000;

        /// <summary>The device's Firebase registration token.</summary>
        public string FirebaseToken { get; set; } = "fcm-" + Guid.NewGuid().ToString("N").Substring(0, 16);

        /// <summary>Every line of the device log, in order.</summary>
        public List<string> Log { get; } = new List<string>();

        /// <summary>Raised for each line of the device log, on the thread that wrote it.</summary>
        public event Action<string> Logged;

        /// <summary>The app has ended: its last activity finished, its process was killed or it crashed.</summary>
        public bool Ended { get; private set; }

        /// <summary>The exception that crashed the app, if it crashed.</summary>
        public Exception Crash { get; private set; }

        public Device(Assembly app)
        {
            Current = this;
            App = app;
            Folder = Path.GetDirectoryName(app.Location);
            Type resource = app.GetCustomAttributes<Android.Runtime.ResourceDesignerAttribute>().Select(a => app.GetType(a.FullName)).First();
            Names = new[] { "Layout", "Id", "String", "Drawable", "Menu", "Animation" }
                .Select(kind => resource.GetNestedType(kind).GetFields().ToDictionary(f => f.Name, f => (int)f.GetRawConstantValue()))
                .ToArray();
            foreach (XElement s in XDocument.Load(Path.Combine(Folder, "Resources", "values", "strings.xml")).Root.Elements("string"))
                Strings[(string)s.Attribute("name")] = s.Value;
            Application = new ApplicationContext();
            uiThread = new Thread(Loop) { IsBackground = true, Name = "main" };
            uiThread.Start();
        }

        #region UI thread
        void Loop()
        {
            foreach (Action action in queue.GetConsumingEnumerable())
            {
                long started = Environment.TickCount64;
                try
                {
                    if (!Ended)
                        action();
                }
                catch (Exception e)
                {
                    Fail(e);
                }
                finally
                {
                    // Android's Choreographer reports a main thread that missed 30 frames or more.
                    long frames = (Environment.TickCount64 - started) / 16;
                    // Each queued action is timed on its own. For example, an action taking 500 ms
                    // gives 500 / 16 = 31 frames and is logged, while one taking 470 ms gives 29
                    // frames and is not.
                    if (frames >= 30)
                        Write("choreographer", "Skipped " + frames + " frames!  The application may be doing too much work on its main thread.");
                    lock (gate)
                    {
                        pending--;
                        Monitor.PulseAll(gate);
                    }
                }
            }
        }

        internal void Fail(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            if (e is ProcessKilledException || Ended)
                return;
            Crash = e;
            Write("crash", e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
            End();
        }

        internal void Post(Action action)
        {
            lock (gate)
                pending++;
            queue.Add(action);
        }

        internal void RunOnUiThread(Action action)
        {
            if (Thread.CurrentThread == uiThread)
                action();
            else
                Post(action);
        }

        /// <summary>Waits until the UI thread has nothing left to do.</summary>
        public void Idle()
        {
            lock (gate)
                while (pending > 0)
                    Monitor.Wait(gate);
        }

        /// <summary>Runs an action on the UI thread and waits for everything it starts there.</summary>
        public void Invoke(Action action)
        {
            Post(action);
            Idle();
        }
        #endregion

        #region Log
        internal void Write(string kind, string details)
        {
            string line = "[" + kind + "] " + details;
            lock (Log)
                Log.Add(line);
            Logged?.Invoke(line);
        }

        internal void End()
        {
            if (Ended)
                return;
            Ended = true;
            Write("app", "ended");
        }
        #endregion

        #region Resources
        internal string NameOf(int kind, int value)
        {
            return Names[kind].FirstOrDefault(n => n.Value == value).Key;
        }

        internal string ResourcePath(string folder, int kind, int value)
        {
            string name = NameOf(kind, value) ?? throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + value.ToString("x"));
            return Directory.GetFiles(Path.Combine(Folder, "Resources", folder), name + ".*").First();
        }
        #endregion

        internal Android.Util.DisplayMetrics Metrics()
        {
            // The metrics are fixed at a 1080 by 1920 screen with density 3, where a real device
            // reports its own screen.
            return new Android.Util.DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920, Density = 3, Xdpi = 420, Ydpi = 420 };
        }

        #region Activities
        /// <summary>Starts the app from its launcher icon: the activity marked MainLauncher.</summary>
        public void Launch()
        {
            Type launcher = App.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Invoke(() => StartActivity(new Intent(Application, launcher)));
        }

        /// <summary>The activity on top of the stack.</summary>
        public Activity Top
        {
            get
            {
                lock (Stack)
                    return Stack.LastOrDefault();
            }
        }

        internal void StartActivity(Intent intent)
        {
            if (intent.Component == null)
            {
                // An intent with no component is only written to the log; unlike Android, it is
                // never resolved to another app or activity.
                Write("intent", intent.Describe());
                return;
            }
            if ((intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                int at = Stack.FindIndex(a => a.GetType() == intent.Component && !a.Finishing);
                if (at >= 0)
                    foreach (Activity above in Stack.Skip(at).Reverse().ToList())
                        above.Finish();
            }
            if (!started)
            {
                started = true;
                // The token refresh runs once per device, on a newly created service instance,
                // queued behind the first activity's start.
                Post(() => (Service("com.google.firebase.INSTANCE_ID_EVENT") as Firebase.Iid.FirebaseInstanceIdService)?.OnTokenRefresh());
            }
            Activity activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            lock (Stack)
                Stack.Add(activity);
            Write("activity", "start " + intent.Describe());
            Post(() => Create(activity));
        }

        void Create(Activity activity)
        {
            if (activity.Finishing)
                return;
            foreach (Activity other in Stack.Where(a => a != activity && a.State == ActivityState.Resumed).ToList())
                Pause(other);
            activity.State = ActivityState.Created;
            activity.PerformCreate();
            if (Top == activity && !activity.Finishing)
                Resume(activity);
        }

        void Resume(Activity activity)
        {
            activity.State = ActivityState.Resumed;
            activity.PerformResume();
        }

        void Pause(Activity activity)
        {
            activity.State = ActivityState.Paused;
            activity.PerformPause();
        }

        internal void Finish(Activity activity)
        {
            if (activity.Finishing)
                return;
            activity.Finishing = true;
            Write("activity", "finish " + activity.GetType().Name);
            Post(() =>
            {
                if (activity.State == ActivityState.Resumed)
                    Pause(activity);
                if (activity.State != ActivityState.Launching)
                    activity.PerformDestroy();
                activity.State = ActivityState.Destroyed;
                Dialogs.RemoveAll(d => d.Owner == activity);
                lock (Stack)
                    Stack.Remove(activity);
                Activity top = Top;
                if (top == null)
                    End();
                else if (top.State == ActivityState.Paused && !top.Finishing)
                    Resume(top);
            });
        }

        /// <summary>The app's service registered for the action, as the manifest would name it.</summary>
        internal Service Service(string action)
        {
            Type type = App.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ServiceAttribute>() != null
                && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(action)));
            // Each lookup creates a new service instance, whereas Android keeps a single running
            // instance of a service.
            return type == null ? null : (Service)Activator.CreateInstance(type);
        }

        internal void Kill()
        {
            Write("process", "killed");
            End();
            // The process is not stopped: the exception unwinds the caller instead, and Fail
            // ignores it, so a kill ends the app without being recorded as a crash.
            throw new ProcessKilledException();
        }
        #endregion

        #region Views
        /// <summary>The views the user sees now, depth first: the top activity's window.</summary>
        internal IEnumerable<View> Shown()
        {
            Activity top = Top;
            if (top == null || top.State == ActivityState.Launching)
                return Enumerable.Empty<View>();
            return Shown(top.Window.DecorView);
        }

        static IEnumerable<View> Shown(View view)
        {
            if (view.Visibility == ViewStates.Gone)
                yield break;
            yield return view;
            foreach (View child in view.ShownChildren())
                foreach (View v in Shown(child))
                    yield return v;
        }

        internal View Find(string name)
        {
            List<View> shown = Shown().ToList();
            if (Names[1].TryGetValue(name, out int id))
                return shown.LastOrDefault(v => v.Id == id);
            return shown.FirstOrDefault(v => v.ContentDescription == name);
        }

        internal WebView TopWebView(string name)
        {
            return name != null ? Find(name) as WebView : Shown().OfType<WebView>().LastOrDefault();
        }
        #endregion
    }

    internal enum ActivityState
    {
        Launching,
        Created,
        Resumed,
        Paused,
        Destroyed
    }

    internal class ProcessKilledException : Exception
    {
    }

    internal class ApplicationContext : ContextWrapper
    {
    }
}
