using System.Linq;
using Android.App;
using Android.Content;
using Android.Util;
using Firebase.Messaging;
using Lanraria.Activitys;

namespace Lanraria.CommonCodes
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService: FirebaseMessagingService
    {
        const string TAG = "MyFirebaseMsgService";
        // A fixed id means each new message replaces the previous notification instead of adding
        // another.
        const int NOTIFICATION_ID = 101;
        // On Android 8.0 and later, a notification posted to a channel that has not been created
        // is not shown, so this id must match a created channel.
        const string CHANNEL_ID = "LanrariaApp";

        //FCM 메세지를 받을 경우 받을 수 있게함
        public override void OnMessageReceived(RemoteMessage message)
        {
            Log.Debug(TAG, "From: " + message.From);

            // A notification payload takes precedence. A data-only message shows just the first
            // value of its data map, and First throws if that map is empty.
            if(message.GetNotification() != null)
            {
                // 메시지가 포함 된 알림 페이로드를 수신했습니다.
                Log.Debug(TAG, "Notification Message Body: " + message.GetNotification().Body);
                SendNotification(message.GetNotification().Body);
            }
            else
            {
                //데이터 페이로드가 도착했습니다. 이 코드는 앱이 실행 중일 때만 실행됩니다.
                SendNotification(message.Data.Values.First());
            }
        }

        //FCM 받은 메시지 처리(사용자가 알림을 선택하여 앱을 시작하는 데 사용되는 보류 중인 인 텐트를 만들고 알림 상자에 텍스트를 표시하도록 상자에 텍스트를 표시하도록 구성)
        void SendNotification(string messageBody)
        {
            //시작이 지정된 의도를 만듭니다.
            var intent = new Intent(this, typeof(MainTitleActivity));
            // ClearTop: if MainTitleActivity is already in the task, the activities above it are
            // closed instead of stacking a new copy.
            intent.AddFlags(ActivityFlags.ClearTop);

            //고유 한 요청 코드로 대기 중인 인 텐트 인스턴스를 만듭니다.
            //인 텐트를 반복하면이 의도와 연결된 추가 데이터를 제거합니다.
            var pendingIntent = PendingIntent.GetActivity(this, 0, intent, PendingIntentFlags.OneShot);
            //알림 아제 API에 대한 빌더를 정의합니다.
            //기본 응용 프로그램 아이콘을 알림 채널 및 보조 텍스트 상단에 기본 오른쪽에 기본 오른쪽에 빌드합니다.
            var notificationBuilder = new Notification.Builder(this, CHANNEL_ID)
                                      .SetContentTitle("FCM Message")
                                      .SetSmallIcon(Resource.Drawable.ic_launcher_foreground)
                                      .SetContentText(messageBody)
                                      .SetAutoCancel(true)
                                      .SetContentIntent(pendingIntent);

            var notificationManager = NotificationManager.FromContext(this);

            // The same id is reused, so this call updates the single existing notification.
            notificationManager.Notify(NOTIFICATION_ID, notificationBuilder.Build());
        }
    }
}
