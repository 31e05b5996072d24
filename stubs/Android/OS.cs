// Stand-in for the Android device API (Android, Android.OS, Android.Net, Android.Runtime, Android.Util, Android.Text, Android.Provider,
// Android.Animation, Android.Graphics, Android.Media, and the namespaces the app names only in using lines): only what the Lanraria app calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Android.Content;

namespace Android
{
    public class Resource
    {
        public static class Id
        {
            public const int Content = 16908290;
        }

        public static class Drawable
        {
            public const int IcDialogAlert = 17301543;
            public const int IcDialogInfo = 17301659;
        }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void PutString(string key, string value)
        {
            values[key] = value;
        }

        public void PutInt(string key, int value)
        {
            values[key] = value;
        }

        public void PutBoolean(string key, bool value)
        {
            values[key] = value;
        }

        public string GetString(string key)
        {
            return values.TryGetValue(key, out object value) ? value as string : null;
        }

        public string GetString(string key, string defaultValue)
        {
            return GetString(key) ?? defaultValue;
        }

        public int GetInt(string key)
        {
            return values.TryGetValue(key, out object value) && value is int number ? number : 0;
        }

        public bool GetBoolean(string key, bool defaultValue)
        {
            return values.TryGetValue(key, out object value) && value is bool flag ? flag : defaultValue;
        }
    }

    public class Build
    {
        /// <summary>
        /// Manufacturer and Model are fixed in this stub, where Android reports the device's own
        /// values.
        /// </summary>
        public static string Manufacturer => "Generic";

        public static string Model => "Phone";

        public static class VERSION
        {
            /// <summary>
            /// The SDK level is fixed at 29 here, so every version check in the app takes the same
            /// branch.
            /// </summary>
            public static BuildVersionCodes SdkInt => (BuildVersionCodes)29;
        }
    }

    public enum BuildVersionCodes
    {
        Honeycomb = 11,
        IceCreamSandwich = 14,
        Kitkat = 19,
        Lollipop = 21,
        M = 23
    }

    public class Process
    {
        /// <summary>
        /// The pid is ignored: the simulated app is ended through Device.Kill, which throws
        /// ProcessKilledException instead of returning as Android's call does.
        /// </summary>
        public static void KillProcess(int pid)
        {
            Phone.Device.Current.Kill();
        }

        public static int MyPid()
        {
            return System.Environment.ProcessId;
        }
    }

    public class Environment
    {
        /// <summary>
        /// Both directories are the host's temp folder in this stub, and the storage state always
        /// reads as mounted.
        /// </summary>
        public static Java.IO.File DataDirectory => new Java.IO.File(Path.GetTempPath());

        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Path.GetTempPath());

        public static string ExternalStorageState => MediaMounted;

        public static string MediaMounted => "mounted";
    }

    public class StatFs
    {
        readonly DriveInfo drive;

        public StatFs(string path)
        {
            drive = new DriveInfo(Path.GetPathRoot(path));
        }

        public long BlockSizeLong => 4096;

        public long AvailableBlocksLong => drive.AvailableFreeSpace / 4096;
    }

    [Flags]
    public enum WakeLockFlags
    {
        Partial = 1
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class Network : Java.Lang.Object
    {
    }

    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected { get; internal set; }

        public ConnectivityType Type { get; internal set; }
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        readonly Phone.Device device;

        internal ConnectivityManager(Phone.Device device)
        {
            this.device = device;
        }

        public NetworkInfo ActiveNetworkInfo => device.Network ? new NetworkInfo { IsConnected = true, Type = ConnectivityType.Wifi } : null;

        public Network[] GetAllNetworks()
        {
            return device.Network ? new[] { new Network() } : new Network[0];
        }

        /// <summary>
        /// The network argument is ignored: the stub reports its single Wi-fi connection, or null
        /// when the device network is off.
        /// </summary>
        public NetworkInfo GetNetworkInfo(Network network)
        {
            return ActiveNetworkInfo;
        }
    }

    namespace Http
    {
        // The app imports this namespace and uses nothing from it.
        internal static class Imported
        {
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }

        public bool IsApplication { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public class GeneratedEnumAttribute : Attribute
    {
    }
}

namespace Android.Util
{
    public class Log
    {
        public static int Debug(string tag, string msg)
        {
            Phone.Device.Current?.Write("log", tag + ": " + msg);
            return 0;
        }

        public static int Info(string tag, string msg)
        {
            return Debug(tag, msg);
        }
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels;
        public int HeightPixels;
        public float Density;
        public float Xdpi;
        public float Ydpi;
    }
}

namespace Android.Text
{
    public class ClipboardManager : Java.Lang.Object
    {
        internal readonly Phone.Device Device;

        internal ClipboardManager(Phone.Device device)
        {
            Device = device;
        }

        public string Text
        {
            get { return Device.Clip; }
            set
            {
                Device.Clip = value;
                Device.Write("clipboard", value);
            }
        }
    }

    namespace Format
    {
        public class Formatter
        {
            public static string FormatFileSize(Context context, long sizeBytes)
            {
                // The size is always given in megabytes with two decimals, unlike Android, which
                // picks the unit by size.
                return (sizeBytes / 1000000.0).ToString("0.00", CultureInfo.InvariantCulture) + " MB";
            }
        }
    }
}

namespace Android.Provider
{
    public class Settings
    {
    }

    public class MediaStore
    {
        public class Audio
        {
        }
    }
}

namespace Android.Animation
{
    public class ValueAnimator : Java.Lang.Object
    {
    }

    public class ObjectAnimator : ValueAnimator
    {
        Java.Lang.Object target;
        int[] values;

        public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values)
        {
            return new ObjectAnimator { target = target, values = values };
        }

        /// <summary>
        /// The duration is ignored, and Start jumps straight to the last value, only for a View's
        /// scroll position, whatever property name was given.
        /// </summary>
        public ObjectAnimator SetDuration(long duration)
        {
            return this;
        }

        /// <summary>Animates scrollY: the view ends at the last value.</summary>
        public void Start()
        {
            if (target is Android.Views.View view)
                view.ScrollTo(0, values[values.Length - 1]);
        }
    }
}

namespace Android.Database
{
    // The app imports this namespace and uses nothing from it.
    internal static class Imported
    {
    }
}

namespace Android.Graphics.Pdf
{
    // The app imports this namespace and uses nothing from it.
    internal static class Imported
    {
    }
}

namespace Android.Mtp
{
    // The app imports this namespace and uses nothing from it.
    internal static class Imported
    {
    }
}

namespace Android.Preferences
{
    // The app imports this namespace and uses nothing from it.
    internal static class Imported
    {
    }
}
