using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using Lanraria.Activitys;
using OnAirServer;
using Phone;
using Xunit;

namespace Lanraria.Tests
{
    /// <summary>The phone stand-in with the app on it, driven as a user would; the on-air service runs beside it, reached as the proxy.</summary>
    public sealed class TestPhone : IDisposable
    {
        /// <summary>
        /// One service for the whole test run; every phone shares it and sets its state.
        /// </summary>
        static readonly OnAirService service = StartService();

        public readonly Device Device;

        static OnAirService StartService()
        {
            OnAirService onAir = new OnAirService("2");
            onAir.Start();
            // Every WebRequest goes through the local service, so it answers for the site's hosts.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + onAir.Port);
            return onAir;
        }

        public TestPhone(string onAirState = "2")
        {
            // Set before the device exists, so the app sees this state from its first request.
            service.State = onAirState;
            Device = new Device(typeof(SplashActivity).Assembly);
        }

        /// <summary>Opens the home page as a shortcut would, and waits for the on-air answer.</summary>
        public TestPhone Home()
        {
            Run("start MainTitleActivity");
            Until(() => !Screen().Contains("  online") || !Screen().Contains("  offonline"));
            return this;
        }

        public string Run(params string[] commands)
        {
            // string.Join enumerates the lazy Select, so every command runs in order.
            return string.Join("\n", commands.Select(Device.Run));
        }

        public string Screen()
        {
            return Device.Run("screen");
        }

        public bool Logged(string line)
        {
            // Until polls this while the device keeps appending to the log.
            lock (Device.Log)
                return Device.Log.Contains(line);
        }

        public void Until(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                // Fails after 10 s with the whole log, polling every 20 ms.
                Assert.True(watch.ElapsedMilliseconds < 10000, "timed out; log:\n" + string.Join("\n", Device.Log));
                Thread.Sleep(20);
            }
            Device.Idle();
        }

        /// <summary>The top page plays sermon audio as its links ask: a pause before any start, a start, the audio's end and a
        /// replay, a pause and another sermon's audio; then <paramref name="leave"/> leaves the page, which releases the player.
        /// The UI thread never waits while a stream buffers.</summary>
        public void PlaysAudio(string leave)
        {
            const string Media = "link http://m.church.example/MediaPlayer^";
            // Streams take time to buffer, so a UI thread that waited for them would show up
            // below.
            Device.Buffering = 600;
            // Only choreographer lines logged from here on count against this run.
            int from = Device.Log.Count;
            Run(Media + "Pause^^javascript:paused();", Media + "Start^http://media.church.example/1.mp3^javascript:playing();");
            Until(() => Logged("[media] start http://media.church.example/1.mp3"));
            // A start with an empty stream replays the one that ended, giving a second start of
            // 1.mp3.
            Run("media end", Media + "Start^^javascript:playing();");
            Until(() => Device.Log.FindAll(l => l == "[media] start http://media.church.example/1.mp3").Count == 2);
            Run(Media + "Pause^^javascript:paused();", Media + "Start^http://media.church.example/2.mp3^javascript:playing();");
            Until(() => Logged("[media] start http://media.church.example/2.mp3"));
            // Switching to 2.mp3 must not start 1.mp3 again.
            Assert.Equal(2, Device.Log.FindAll(l => l == "[media] start http://media.church.example/1.mp3").Count);
            Run(leave);
            // Leaving the page must end with the player reset.
            Assert.Equal("[media] reset", Device.Log.FindLast(l => l.StartsWith("[media]")));
            Assert.DoesNotContain(Device.Log.Skip(from), l => l.StartsWith("[choreographer]"));
        }

        public void Dispose()
        {
            // A crash recorded on the device fails the test even when every assertion passed.
            Assert.Null(Device.Crash);
        }
    }
}
