/*
 * Checks push handling: registering the device token at the first launch, a notification message
 * whose notification opens home, and a data-only message.
 */
using Lanraria.Activitys;
using Xunit;

namespace Lanraria.Tests
{
    // Firebase push messages and the device token, through the app's two registered services.
    public class PushTests
    {
        [Fact]
        public void TokenIsRegisteredAtTheFirstStart()
        {
            using TestPhone phone = new TestPhone();
            // The token is set before launch, so the refresh at start sees it; the registration
            // log shows it with "sample1-" before it.
            phone.Device.FirebaseToken = "token-1";
            phone.Device.Launch();
            Assert.True(phone.Logged("[log] MyFirebaseIIDService: FCM token refreshed"));
            Assert.True(phone.Logged("[log] MyFirebaseIIDService: Successful registration of ID sample1-token-1"));
            phone.Run("start IntroActivity");
            // Starting the intro screen again does not register the token a second time.
            Assert.Single(phone.Device.Log.FindAll(l => l.Contains("Successful registration")));
        }

        [Fact]
        public void MessageShowsANotificationThatOpensHome()
        {
            using TestPhone phone = new TestPhone().Home();
            phone.Run("start IntroActivity TYPE=3", "push 예배 시간이 변경되었습니다");
            // The notification has id 101, a fixed title and the message text as its body.
            Assert.True(phone.Logged("[notification] 101 FCM Message | 예배 시간이 변경되었습니다"));
            phone.Run("notification");
            Assert.IsType<MainTitleActivity>(phone.Device.Top);
            Assert.True(phone.Logged("[activity] finish IntroActivity"));
            // Opening the notification consumes it.
            Assert.Equal("no notification", phone.Run("notification"));
        }

        [Fact]
        public void DataOnlyMessageShowsItsFirstValue()
        {
            using TestPhone phone = new TestPhone().Home();
            phone.Run("push data title=성탄 예배 안내 day=25");
            // With no notification part, the first data value becomes the body, not the later
            // day=25.
            Assert.True(phone.Logged("[notification] 101 FCM Message | 성탄 예배 안내"));
        }
    }
}
