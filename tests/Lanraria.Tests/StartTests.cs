/*
 * Checks how the app starts and the home screen's own controls: the splash, the on-air button, the
 * menu, an offline start and the double back press. TestPhone sends web requests through the
 * on-air service as the process-wide proxy, and one test points that proxy at a closed port for a
 * while to make the service fail.
 */
using System.Net;
using System.Net.Sockets;
using Lanraria.Activitys;
using Share.Items;
using Xunit;

namespace Lanraria.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The log line for the home page load, which carries userAgent=phone.
        /// </summary>
        const string Home = "[web] load http://m.church.example/Default.aspx?userAgent=phone";

        [Fact]
        public void LauncherShowsTheSplashThenTheHomePage()
        {
            using TestPhone phone = new TestPhone();
            phone.Device.Launch();
            Assert.IsType<SplashActivity>(phone.Device.Top);

            // Until polls up to ten seconds and fails with the log if the home activity never
            // arrives.
            phone.Until(() => phone.Device.Top is MainTitleActivity);
            Assert.True(phone.Logged("[activity] finish SplashActivity"));
            Assert.True(phone.Logged(Home));
            Assert.Contains("mywebview WebView url=http://m.church.example/Default.aspx?userAgent=phone", phone.Screen());
        }

        [Theory]
        [InlineData("2", "online", "offonline")]
        [InlineData("0", "offonline", "online")]
        public void OnAirStateShowsItsButtonWhichOpensTheBroadcastPage(string state, string shown, string hidden)
        {
            using TestPhone phone = new TestPhone(state).Home();
            string screen = phone.Screen();
            Assert.Contains("  " + shown + " ImageButton", screen);
            Assert.DoesNotContain("  " + hidden + " ImageButton", screen);

            phone.Run("tap " + shown);
            Assert.True(phone.Logged("[activity] start IntroActivity TYPE=12"));
            Assert.True(phone.Logged("[activity] finish MainTitleActivity"));
            Assert.True(phone.Logged("[web] load http://m.church.example/OnAir.aspx"));
            Assert.Contains("layout actionbar_onair", phone.Screen());
        }

        [Fact]
        public void OnAirServiceFailureShowsOffAir()
        {
            using TestPhone phone = new TestPhone();
            // The proxy is process-wide, so it is saved and restored in finally, and later tests
            // still reach the on-air service.
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // Binding to port 0 takes a free port and stopping frees it again, leaving a port
            // nothing listens on, so requests through it fail to connect.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            closed.Stop();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port);
            try
            {
                phone.Home();
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }
            Assert.Contains("  offonline ImageButton", phone.Screen());
            Assert.DoesNotContain("  online ImageButton", phone.Screen());

            // 오류 응답(404)도 빈 응답으로 알린다
            string answer = null;
            // This runs after the proxy is restored; answer stays null until the callback sets it,
            // which Until waits for.
            GetItemsAsync.Create(data => answer = data).POST("http://sermonserver.example/WebServices/Missing.aspx");
            phone.Until(() => answer != null);
            Assert.Equal("", answer);
        }

        [Fact]
        public void MenuOpensAndClosesByItsPageBackAndGoesHome()
        {
            using TestPhone phone = new TestPhone().Home();
            phone.Run("tap menuOpen");
            Assert.Contains("fragments OPACITY MENUFRAG", phone.Screen());
            Assert.Contains("webView WebView url=http://m.church.example/MainMenu.aspx", phone.Screen());
            // The page's ^CLOSE^ link closes the menu fragments.
            phone.Run("link http://m.church.example/MainMenu.aspx?^CLOSE^");
            Assert.DoesNotContain("fragments", phone.Screen());

            phone.Run("tap newsmenu");
            Assert.Contains("fragments OPACITY MENUFRAG", phone.Screen());
            // Back closes the menu without leaving the home activity.
            phone.Run("back");
            Assert.DoesNotContain("fragments", phone.Screen());
            Assert.IsType<MainTitleActivity>(phone.Device.Top);

            phone.Run("tap menuOpen", "tap opactiylayout");
            Assert.DoesNotContain("fragments", phone.Screen());

            MainTitleActivity before = (MainTitleActivity)phone.Device.Top;
            // ^HOME^ replaces the home activity with a new instance, as NotSame shows.
            phone.Run("tap menuOpen", "link http://m.church.example/MainMenu.aspx?^HOME^");
            Assert.IsType<MainTitleActivity>(phone.Device.Top);
            Assert.NotSame(before, phone.Device.Top);
            Assert.DoesNotContain("fragments", phone.Screen());
        }

        [Fact]
        public void OfflineStartKillsTheApp()
        {
            using TestPhone phone = new TestPhone();
            // The network is off before launch, so the app shows a toast and kills its process and
            // never reaches the home activity.
            phone.Device.Network = false;
            phone.Device.Launch();
            phone.Until(() => phone.Device.Ended);
            Assert.True(phone.Logged("[toast] LTE/Wifi 연결 후 다시 실행 해주세요."));
            Assert.True(phone.Logged("[process] killed"));
            Assert.False(phone.Logged("[activity] start MainTitleActivity"));

            using TestPhone home = new TestPhone().Home();
            // Starting the home activity again after the network drops ends the app the same way.
            home.Run("network off", "start MainTitleActivity");
            home.Until(() => home.Device.Ended);
            Assert.True(home.Logged("[toast] LTE/Wifi 연결 후 다시 실행 해주세요."));
            Assert.True(home.Logged("[process] killed"));
        }

        [Fact]
        public void BackTwiceWithinTheLimitEndsTheApp()
        {
            using TestPhone phone = new TestPhone().Home();
            phone.Run("back");
            Assert.True(phone.Logged("[toast] 한번더 뒤로가기를 누르면 종료됩니다."));
            // A press 2800 ms after the first one falls outside the window and only re-arms it, so
            // the app keeps running; the next press at once ends it.
            phone.Run("wait 2800", "back");
            Assert.False(phone.Device.Ended);
            phone.Run("back");
            Assert.True(phone.Device.Ended);
            Assert.True(phone.Logged("[activity] finish MainTitleActivity"));
        }
    }
}
