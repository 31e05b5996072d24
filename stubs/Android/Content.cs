// Stand-in for the Android device API (Android.Content, Android.Content.PM, Android.Content.Res): only what the Lanraria app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Uri = Android.Net.Uri;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";

        internal readonly Phone.Device Device = Phone.Device.Current;

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case ConnectivityService:
                    return new Android.Net.ConnectivityManager(Device);
                case "clipboard":
                    return new ClipboardManager(Device);
                default:
                    return null;
            }
        }

        public PackageManager PackageManager => new PackageManager(Device);

        public Resources Resources => new Resources(Device);

        public AssetManager Assets => new AssetManager(Device);

        public Context ApplicationContext => Device.Application;

        /// <summary>
        /// Only a drawable XML whose root is a shape gives a GradientDrawable in this stub; every
        /// other resource, bitmaps and vectors included, gives a plain Drawable, while Android
        /// returns the matching drawable subclass.
        /// </summary>
        public Drawable GetDrawable(int id)
        {
            string path = Device.ResourcePath("drawable", 3, id);
            if (path.EndsWith(".xml") && XDocument.Load(path).Root.Name.LocalName == "shape")
                return new GradientDrawable();
            return new Drawable();
        }

        public void StartActivity(Intent intent)
        {
            Device.StartActivity(intent);
        }

        public void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }
    }

    public class ContextWrapper : Context
    {
    }

    [Flags]
    public enum ActivityFlags
    {
        NoAnimation = 0x10000,
        ClearWhenTaskReset = 0x80000,
        ClearTop = 0x4000000,
        NewTask = 0x10000000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        internal string Action;
        internal Uri Data;
        internal string Type;
        internal ActivityFlags Flags;
        internal Type Component;
        internal readonly List<string> Categories = new List<string>();
        internal readonly Dictionary<string, object> Extras = new Dictionary<string, object>();
        internal string ChooserTitle;

        /// <summary>
        /// The context is ignored in this stub, and only the activity type is kept as the
        /// component; Android also records the context's package in the component.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent AddCategory(string category)
        {
            Categories.Add(category);
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            Data = null;
            return this;
        }

        public Intent SetData(Uri data)
        {
            Data = data;
            Type = null;
            return this;
        }

        public Intent SetDataAndType(Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            Extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            Extras[name] = value;
            return this;
        }

        /// <summary>
        /// The component is ignored in this stub and the intent is left unchanged; Android replaces
        /// the intent's target component.
        /// </summary>
        public Intent SetComponent(ComponentName component)
        {
            return this;
        }

        /// <summary>
        /// Empty body in this stub, so the selector is dropped; Android stores it on the intent.
        /// </summary>
        public void SetSelector(Intent selector)
        {
        }

        public int GetIntExtra(string name, int defaultValue)
        {
            return Extras.TryGetValue(name, out object value) && value is int number ? number : defaultValue;
        }

        public string GetStringExtra(string name)
        {
            return Extras.TryGetValue(name, out object value) ? value as string : null;
        }

        /// <summary>
        /// Android returns an intent whose action is the chooser action and which carries the
        /// target as an extra; this stub copies the target's action, type, data and extras and
        /// keeps the title, dropping categories, flags and component.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title)
        {
            Intent chooser = new Intent(target.Action) { Type = target.Type, Data = target.Data, ChooserTitle = title };
            foreach (KeyValuePair<string, object> extra in target.Extras)
                chooser.Extras[extra.Key] = extra.Value;
            return chooser;
        }

        internal string Describe()
        {
            List<string> parts = new List<string>();
            if (ChooserTitle != null)
                parts.Add("chooser \"" + ChooserTitle + "\"");
            parts.Add(Component != null ? Component.Name : "action=" + Action);
            if (Data != null)
                parts.Add("data=" + Data);
            if (Type != null)
                parts.Add("type=" + Type);
            if (Categories.Count > 0)
                parts.Add("category=" + string.Join(",", Categories));
            parts.AddRange(Extras.Select(e => e.Key + "=" + e.Value));
            return string.Join(" ", parts);
        }
    }

    public class ComponentName : Java.Lang.Object
    {
    }

    public class DialogClickEventArgs : EventArgs
    {
        internal DialogClickEventArgs()
        {
        }
    }

    public enum DialogButtonType
    {
        Positive = -1
    }

    public class ClipboardManager : Android.Text.ClipboardManager
    {
        internal ClipboardManager(Phone.Device device) : base(device)
        {
        }

        public ClipData PrimaryClip
        {
            get { return ClipData.NewPlainText("", Device.Clip); }
            set { Text = value.Text; }
        }
    }

    public class ClipData
    {
        internal string Text;

        public static ClipData NewPlainText(string label, string text)
        {
            return new ClipData { Text = text };
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        Sensor = 4
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1
    }

    public class PackageManager : Java.Lang.Object
    {
        readonly Phone.Device device;

        internal PackageManager(Phone.Device device)
        {
            this.device = device;
        }

        /// <summary>The installed apps' activities that take the intent: every app for the launcher, else the apps installed with that data type or scheme.</summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            bool launcher = intent.Categories.Contains(Intent.CategoryLauncher);
            string scheme = intent.Data?.ToString().Split(':')[0];
            return device.Installed
                .Where(app => launcher || app.Value.Any(t => t == intent.Type || t == scheme || (t.EndsWith("/*") && intent.Type != null && intent.Type.StartsWith(t.TrimEnd('*')))))
                .Select(app => new ResolveInfo { ActivityInfo = new ActivityInfo { PackageName = app.Key, Name = app.Key + ".MainActivity" } })
                .ToList();
        }

        /// <summary>
        /// For any installed package this stub returns a fresh PackageInfo whose VersionCode is 1
        /// and ignores the flags; Android fills in the package's real details.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (!device.Installed.ContainsKey(packageName))
                throw new NameNotFoundException(packageName);
            return new PackageInfo();
        }

        public class NameNotFoundException : Exception
        {
            internal NameNotFoundException(string name) : base(name)
            {
            }
        }
    }

    public class ResolveInfo
    {
        public ActivityInfo ActivityInfo { get; internal set; }
    }

    public class ActivityInfo
    {
        public string PackageName;
        public string Name;
    }

    public class PackageInfo
    {
        public int VersionCode = 1;
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        readonly Phone.Device device;

        internal Resources(Phone.Device device)
        {
            this.device = device;
        }

        public string GetString(int id)
        {
            return device.Strings[device.NameOf(2, id) ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"))];
        }

        public Android.Util.DisplayMetrics DisplayMetrics => device.Metrics();

        /// <summary>
        /// Always portrait in this stub; Android reports the device's current orientation.
        /// </summary>
        public Configuration Configuration => new Configuration { Orientation = Orientation.Portrait };

        public class NotFoundException : Exception
        {
            internal NotFoundException(string message) : base(message)
            {
            }
        }
    }

    public class Configuration
    {
        public Orientation Orientation { get; internal set; }
    }

    public enum Orientation
    {
        Undefined = 0,
        Portrait = 1,
        Landscape = 2
    }

    public class AssetManager
    {
        readonly Phone.Device device;

        internal AssetManager(Phone.Device device)
        {
            this.device = device;
        }

        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(device.Folder, "Assets", fileName));
        }

        public AssetFileDescriptor OpenFd(string fileName)
        {
            string path = Path.Combine(device.Folder, "Assets", fileName);
            // StartOffset stays 0 and Length is the whole file's, because each asset is a separate
            // file here; on Android an asset descriptor usually points to an offset inside the
            // package file.
            return new AssetFileDescriptor { FileDescriptor = new Java.IO.FileDescriptor { FilePath = path }, Length = new FileInfo(path).Length };
        }
    }

    public class AssetFileDescriptor
    {
        public Java.IO.FileDescriptor FileDescriptor { get; internal set; }

        public long StartOffset { get; internal set; }

        public long Length { get; internal set; }

        public void Close()
        {
        }
    }

    public class ColorStateList
    {
        /// <summary>
        /// The color is ignored in this stub; Android builds a list that holds that color.
        /// </summary>
        public static ColorStateList ValueOf(Android.Graphics.Color color)
        {
            return new ColorStateList();
        }
    }
}
