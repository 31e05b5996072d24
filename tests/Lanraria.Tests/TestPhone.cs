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
        static readonly OnAirService service = StartService();

        public readonly Device Device;

        static OnAirService StartService()
        {
            OnAirService onAir = new OnAirService("2");
            onAir.Start();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + onAir.Port);
            return onAir;
        }

        public TestPhone(string onAirState = "2")
        {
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
            return string.Join("\n", commands.Select(Device.Run));
        }

        public string Screen()
        {
            return Device.Run("screen");
        }

        public bool Logged(string line)
        {
            lock (Device.Log)
                return Device.Log.Contains(line);
        }

        public void Until(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 10000, "timed out; log:\n" + string.Join("\n", Device.Log));
                Thread.Sleep(20);
            }
            Device.Idle();
        }

        public void Dispose()
        {
            Assert.Null(Device.Crash);
        }
    }
}
