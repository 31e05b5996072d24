/*
 * Static settings shared across the app: the notification hub connection values in Constants, and
 * in DataSource fixed lists of relative image and MP3 paths that callers read by key or by
 * position.
 */
using Xamarin.Essentials;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Provider;
using Android.Net;
using Android.Views;
using Android.Animation;
using Android.Webkit;
using System.Runtime;
using Android.Views.Animations;
using Android.Net.Http;
using Android.Text;

namespace Lanraria.CommonCodes
{
    public class Constants
    {
        // Azure
        public const string ListenConnectionString =
            "Endpoint=sb://sample12.servicebus.windows.net/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=<SHARED_ACCESS_KEY>";
        public const string NotificationHubName = "sample1";

    }
    public class DataSource
    {
        //Image List
        public static Dictionary<string, List<string>> ImageData = new Dictionary<string, List<string>>()
        {
            { "kr", new List<string>()
                {
                    "Images/Mis/01.jpg",
                    "Images/Mis/02.jpg",
                    "Images/Mis/03.jpg",
                    "Images/Mis/04.jpg",
                    "Images/Mis/05.jpg",
                    "Images/Mis/06.jpg",
                    "Images/Mis/07.jpg",
                    "Images/Mis/08.jpg",
                    "Images/Mis/09.jpg",
                    "Images/Mis/10.jpg",
                    "Images/Mis/11.jpg"
                }
            }
        };

        /// <summary>
        /// Read by position: index 1 holds voice_kr_2.mp3 and index 9 holds voice_kr_10.mp3, so the
        /// file number is the index plus one. Indexes 0 and 10 hold empty strings.
        /// </summary>
        public static List<string> mp3Data = new List<string>()
        {
            {"" },
            {"Mp3/voice_kr_2.mp3" },
            {"Mp3/voice_kr_3.mp3" },
            {"Mp3/voice_kr_4.mp3" },
            {"Mp3/voice_kr_5.mp3" },
            {"Mp3/voice_kr_6.mp3" },
            {"Mp3/voice_kr_7.mp3" },
            {"Mp3/voice_kr_8.mp3" },
            {"Mp3/voice_kr_9.mp3" },
            {"Mp3/voice_kr_10.mp3" },
            {"" }
        };
    }
}
