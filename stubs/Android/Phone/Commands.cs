// Stand-in for the Android device itself: the commands a user types on the phone (see stubs/Device).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Phone
{
    public partial class Device
    {
        /// <summary>Each command and the form of what follows it.</summary>
        static readonly Dictionary<string, string> Usage = new Dictionary<string, string>
        {
            { "screen", "" }, { "tap", "ID" }, { "link", "[ID] URL" }, { "alert", "TEXT" }, { "confirm", "TEXT" },
            { "video", "" }, { "button", "TEXT" }, { "back", "" }, { "wait", "MS" }, { "network", "on|off" },
            { "install", "PACKAGE [TYPE…]" }, { "push", "TEXT | push data KEY=VALUE…" }, { "notification", "" },
            { "tab", "N" }, { "scroll", "ID Y" }, { "fling", "left|right" }, { "media", "end" },
            { "start", "ACTIVITY [KEY=VALUE…]" }, { "quit", "" }
        };

        static readonly Dictionary<string, Regex> Form = new Dictionary<string, Regex>
        {
            { "", new Regex("^$") }, { "ID", new Regex(@"^\S+$") }, { "MS", new Regex(@"^\d+$") }, { "N", new Regex(@"^\d+$") },
            { "ID Y", new Regex(@"^\S+ \d+$") }, { "on|off", new Regex("^(on|off)$") }, { "left|right", new Regex("^(left|right)$") },
            { "end", new Regex("^end$") }, { "ACTIVITY [KEY=VALUE…]", new Regex(@"^\S+( \S+=\S*)*$") }
        };

        /// <summary>Runs one typed command and waits until the phone is idle; returns what the command prints.</summary>
        public string Run(string line)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return "";
            string rest = words.Length > 1 ? words[1].Trim() : null;
            if (!Usage.TryGetValue(words[0], out string usage))
                return "unknown command " + words[0];
            if (Form.TryGetValue(usage, out Regex form) ? !form.IsMatch(rest ?? "") : rest == null)
                return "usage: " + words[0] + " " + usage;
            string output = "";
            if (words[0] == "wait")
            {
                Thread.Sleep(int.Parse(rest));
                Idle();
                return "";
            }
            Invoke(() => output = Command(words[0], rest));
            return output;
        }

        string Command(string command, string rest)
        {
            string[] args = rest?.Split(' ', StringSplitOptions.RemoveEmptyEntries) ?? new string[0];
            switch (command)
            {
                case "screen":
                    return Screen();
                case "tap":
                    View view = Find(rest);
                    if (view == null)
                        return "no view " + rest;
                    // A tap calls PerformClick directly, so no touch events reach the view, unlike
                    // a finger on a real screen.
                    view.PerformClick();
                    return "";
                case "link":
                    string id = args.Length > 1 && Names[1].ContainsKey(args[0]) ? args[0] : null;
                    WebView page = TopWebView(id);
                    if (page == null)
                        return "no web page";
                    page.Navigate(id == null ? rest : rest.Substring(id.Length).Trim());
                    return "";
                case "alert":
                case "confirm":
                case "video":
                    WebView web = TopWebView(null);
                    if (web == null)
                        return "no web page";
                    if (command == "alert")
                        web.JsAlert(rest);
                    else if (command == "confirm")
                        web.JsConfirm(rest);
                    else
                        web.ShowVideo();
                    return "";
                case "button":
                    Dialog dialog = ShownDialogs().LastOrDefault(d => d.Buttons.Any(b => b.Text == rest));
                    if (dialog == null)
                        return "no button " + rest;
                    dialog.Press(rest);
                    return "";
                case "back":
                    Dialog shown = ShownDialogs().LastOrDefault();
                    if (shown != null)
                    {
                        if (shown.Cancelable)
                            shown.Dismiss();
                        return "";
                    }
                    Top?.OnBackPressed();
                    return "";
                case "tab":
                    AndroidX.ViewPager.Widget.ViewPager pager = Shown().OfType<AndroidX.ViewPager.Widget.ViewPager>().LastOrDefault();
                    if (pager == null)
                        return "no tabs";
                    // The tab changes by setting CurrentItem directly; no swipe gesture is
                    // simulated.
                    pager.CurrentItem = int.Parse(rest);
                    return "";
                case "scroll":
                    View scrolled = Find(args[0]);
                    if (scrolled == null)
                        return "no view " + args[0];
                    scrolled.ScrollTo(0, int.Parse(args[1]));
                    return "";
                case "fling":
                    bool left = rest == "left";
                    // A fling is only two synthetic events on the top activity, a press and a
                    // release at fixed points across the 1080-pixel width, with a velocity set
                    // outright rather than measured from a stream of moves.
                    Top.OnTouchEvent(new MotionEvent { Down = true, X = left ? 900 : 180, Y = 960 });
                    Top.OnTouchEvent(new MotionEvent { X = left ? 180 : 900, Y = 960, Velocity = left ? -2400 : 2400 });
                    return "";
                case "media":
                    Android.Media.MediaPlayer player = Players.LastOrDefault();
                    if (player == null)
                        return "nothing playing";
                    player.End();
                    return "";
                case "push":
                    Firebase.Messaging.RemoteMessage message = new Firebase.Messaging.RemoteMessage { From = "lanraria-fcm" };
                    if (Regex.IsMatch(rest, @"^data \S+="))
                        foreach (Match pair in Regex.Matches(rest.Substring(5), @"(\S+?)=(.*?)(?=\s+\S+=|$)"))
                            message.Data[pair.Groups[1].Value] = pair.Groups[2].Value;
                    else
                        message.Body = rest;
                    Firebase.Messaging.FirebaseMessagingService messaging = Service("com.google.firebase.MESSAGING_EVENT") as Firebase.Messaging.FirebaseMessagingService;
                    if (messaging == null)
                        return "no messaging service";
                    // The message goes straight to a newly created instance of the app's messaging
                    // service; no Firebase delivery takes place.
                    messaging.OnMessageReceived(message);
                    return "";
                case "notification":
                    Notification notification = Notifications.LastOrDefault();
                    if (notification == null)
                        return "no notification";
                    // Opening a notification drops it from the list and starts its content intent
                    // at once, with no notification shade involved.
                    Notifications.Remove(notification);
                    StartActivity(notification.ContentIntent.Intent);
                    return "";
                case "network":
                    // Only the flag changes; no connectivity broadcast is sent, so the app sees
                    // the change only when it next queries the ConnectivityManager.
                    Network = rest == "on";
                    return "";
                case "install":
                    // Installing only records the package name and the words after it; no package
                    // is installed and nothing is launched.
                    Installed[args[0]] = args.Skip(1).ToArray();
                    return "";
                case "start":
                    Type type = App.GetTypes().FirstOrDefault(t => t.Name == args[0] && typeof(Activity).IsAssignableFrom(t));
                    if (type == null)
                        return "no activity " + args[0];
                    Intent intent = new Intent(Application, type);
                    foreach (string pair in args.Skip(1))
                    {
                        string[] kv = pair.Split('=', 2);
                        if (int.TryParse(kv[1], out int number))
                            intent.PutExtra(kv[0], number);
                        else
                            intent.PutExtra(kv[0], kv[1].Trim('"'));
                    }
                    StartActivity(intent);
                    return "";
                case "quit":
                    End();
                    return "";
                default:
                    return "";
            }
        }

        /// <summary>The dialogs over the top activity.</summary>
        List<Dialog> ShownDialogs()
        {
            return Dialogs.Where(d => d.Owner == Top).ToList();
        }

        string Screen()
        {
            Activity top = Top;
            if (top == null)
                return "no activity";
            StringBuilder text = new StringBuilder();
            text.AppendLine("activity " + top.GetType().Name + (top.RequestedOrientation == Android.Content.PM.ScreenOrientation.Landscape ? " (landscape)" : ""));
            if (top is AndroidX.Fragment.App.FragmentActivity fragments && fragments.SupportFragmentManager.Tags.Any())
                text.AppendLine("fragments " + string.Join(" ", fragments.SupportFragmentManager.Tags));
            foreach (View view in Shown())
            {
                if (view.Layout != null)
                    text.AppendLine(" layout " + view.Layout);
                string name = NameOf(1, view.Id);
                string state = view.Describe();
                if (name == null && state == null)
                    continue;
                text.Append("  " + (name ?? "-") + " " + view.GetType().Name);
                if (view.Visibility != ViewStates.Visible)
                    text.Append(" " + view.Visibility.ToString().ToLower());
                if (state != null)
                    text.Append(" " + state);
                text.AppendLine();
            }
            foreach (Dialog dialog in ShownDialogs())
                text.AppendLine("dialog " + dialog.Describe());
            return text.ToString().TrimEnd();
        }
    }
}
