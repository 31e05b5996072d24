// Stand-in for the Android device API (Google Play services, Material, com.refractored PagerSlidingTabStrip,
// Firebase, WindowsAzure.Messaging, Xamarin.Essentials): only what the Lanraria app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using AndroidX.ViewPager.Widget;

namespace Android.Gms.Common
{
    public class GoogleApiAvailability
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        /// <summary>
        /// Always reports Success whatever the context, unlike Google Play services, which checks
        /// the installed services and can return an error code.
        /// </summary>
        public int IsGooglePlayServicesAvailable(Context context)
        {
            return ConnectionResult.Success;
        }

        /// <summary>
        /// Always false here, so no error counts as one the user can resolve.
        /// </summary>
        public bool IsUserResolvableError(int errorCode)
        {
            return false;
        }

        /// <summary>
        /// Gives the same text for every code, unlike the library, which names the given error.
        /// </summary>
        public string GetErrorString(int errorCode)
        {
            return "SERVICE_MISSING";
        }
    }

    public class ConnectionResult
    {
        public const int Success = 0;
    }
}

namespace Google.Android.Material.Navigation
{
    public class NavigationView : global::Android.Widget.FrameLayout
    {
        public NavigationView(Context context) : base(context)
        {
        }

        /// <summary>Adds a view for each item of Resources/menu/&lt;name&gt;.xml; tapping one selects it.</summary>
        public void InflateMenu(int resId)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            foreach (XElement item in XDocument.Load(Context.Device.ResourcePath("menu", 4, resId)).Root.Descendants("item"))
            {
                MenuItem view = new MenuItem(Context) { Text = (string)item.Attribute(android + "title") };
                view.ContentDescription = view.Text;
                view.Click += (sender, e) => NavigationItemSelected?.Invoke(this, new NavigationItemSelectedEventArgs { MenuItem = view });
                AddView(view);
            }
        }

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        class MenuItem : global::Android.Widget.TextView, IMenuItem
        {
            bool itemChecked;

            internal MenuItem(Context context) : base(context)
            {
            }

            public IMenuItem SetChecked(bool @checked)
            {
                itemChecked = @checked;
                return this;
            }

            internal override string Describe()
            {
                return base.Describe() + (itemChecked ? " checked" : "");
            }
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public IMenuItem MenuItem { get; internal set; }
        }
    }
}

namespace com.refractored
{
    /// <summary>Tabs titled from the pager's adapter; tells OnPageChangeListener of page changes.</summary>
    public class PagerSlidingTabStrip : global::Android.Widget.HorizontalScrollView
    {
        ViewPager pager;

        public PagerSlidingTabStrip(Context context) : base(context)
        {
        }

        public bool ShouldExpand { get; set; }
        public int TabTextSize { get; set; }
        public int UnderlineColor { get; set; }
        public int UnderlineHeight { get; set; }
        public int IndicatorColor { get; set; }
        public int IndicatorHeight { get; set; }
        public ColorStateList TabTextColorSelected { get; set; }
        public ViewPager.IOnPageChangeListener OnPageChangeListener { get; set; }

        public void SetViewPager(ViewPager pager)
        {
            this.pager = pager;
        }

        /// <summary>
        /// Empty in this stub, so the tab text colour is not changed.
        /// </summary>
        public void SetTabTextColor(int color)
        {
        }

        internal override string Describe()
        {
            if (pager?.Adapter == null)
                return null;
            return "tabs " + string.Join(" | ", Enumerable.Range(0, pager.Adapter.Count)
                .Select(i => (i == pager.CurrentItem ? "*" : "") + pager.Adapter.GetPageTitleFormatted(i)));
        }
    }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceIdService : global::Android.App.Service
    {
        public virtual void OnTokenRefresh()
        {
        }
    }

    public class FirebaseInstanceId
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public string Token => Phone.Device.Current.FirebaseToken;
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessagingService : global::Android.App.Service
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }

    public class RemoteMessage
    {
        internal string Body;

        public string From { get; internal set; }

        public IDictionary<string, string> Data { get; } = new Dictionary<string, string>();

        public Notification GetNotification()
        {
            return Body == null ? null : new Notification { Body = Body };
        }

        public class Notification
        {
            public string Body { get; internal set; }
        }
    }
}

namespace WindowsAzure.Messaging
{
    /// <summary>Stand-in of the Azure push hub: answers a registration whose id comes from the token; nothing leaves the machine.</summary>
    public class NotificationHub
    {
        readonly string path;

        public NotificationHub(string notificationHubPath, string connectionString, Context context)
        {
            path = notificationHubPath;
        }

        public Registration Register(string pnsHandle, params string[] tags)
        {
            return new Registration { RegistrationId = path + "-" + pnsHandle };
        }
    }

    public class Registration
    {
        public string RegistrationId { get; internal set; }
    }
}

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>
        /// Empty here, unlike Xamarin.Essentials, which keeps the activity for later platform
        /// calls.
        /// </summary>
        public static void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle)
        {
        }

        /// <summary>
        /// Empty here, so permission results are not passed on to any pending Essentials permission
        /// request as the library does.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults)
        {
        }
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// Always Phone in this stub, whatever the device, while Xamarin.Essentials reports tablets
        /// and other idioms too.
        /// </summary>
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
    }

    public readonly struct DeviceIdiom : IEquatable<DeviceIdiom>
    {
        readonly string name;

        DeviceIdiom(string name)
        {
            this.name = name;
        }

        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");

        public static DeviceIdiom Tablet { get; } = new DeviceIdiom("Tablet");

        public bool Equals(DeviceIdiom other)
        {
            return name == other.name;
        }

        public override bool Equals(object obj)
        {
            return obj is DeviceIdiom other && Equals(other);
        }

        public override int GetHashCode()
        {
            return name?.GetHashCode() ?? 0;
        }

        public static bool operator ==(DeviceIdiom left, DeviceIdiom right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(DeviceIdiom left, DeviceIdiom right)
        {
            return !left.Equals(right);
        }

        public override string ToString()
        {
            return name;
        }
    }
}
