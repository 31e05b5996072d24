/*
 * Android service that runs whenever Firebase reports a refreshed instance ID token. It reads the
 * current token and registers it with an Azure Notification Hub under no tags, then logs the
 * resulting registration ID. The hub client is built anew on each refresh and kept in the hub
 * field.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Util;
using WindowsAzure.Messaging;
using Firebase.Iid;

namespace Lanraria.CommonCodes
{
    /// <summary>
    /// 디바이스 토큰 아이디를 읽고 서버로 보냄
    /// </summary>
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        const string TAG = "MyFirebaseIIDService";
        NotificationHub hub;

        public override void OnTokenRefresh()
        {
            var refreshedToken = FirebaseInstanceId.Instance.Token;

            Log.Debug(TAG, "FCM token refreshed");
            SendRegistrationToServer(refreshedToken);
        }

        void SendRegistrationToServer(string token)
        {
            string HubName = "sample1";
            string HubListenConnectionString = "Endpoint=sb://your-namespace.servicebus.windows.net/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=<your-shared-access-key>";

            // Register with Azure Notification Hubs
            hub = new NotificationHub(HubName, HubListenConnectionString, this);

            //디바이스 등록
            List<string> tags = new List<string>();
            // Register is a blocking call, and nothing here catches its failures.
            var regID = hub.Register(token, tags.ToArray()).RegistrationId;

            Log.Debug(TAG, $"Successful registration of ID {regID}");
        }
    }
}
