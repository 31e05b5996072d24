/*
 * Launcher screen that checks connectivity once and then leaves after a short delay. When a
 * connection is reported, it waits 1500 ms and then starts MainTitleActivity and finishes.
 * Otherwise it waits 1000 ms, shows a toast, finishes the task's activities and kills the process.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Java.Lang;
using AndroidUri = Android.Net.Uri;

namespace Lanraria.Activitys
{
    // $스플래쉬 화면 작업
    [Activity(Label = "은샘공동체", MainLauncher = true, NoHistory = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Splash);

            var networkStatus = CommonCodes.Util.GetConnectionStatus(this);
            // A null status counts as not connected.
            bool isConnected = networkStatus != null && networkStatus.IsConnected;

            if (isConnected)
            {
                // The wait runs on a pool thread so the splash layout can draw; only the UI work
                // is posted back with RunOnUiThread.
                Task.Run(() =>
                {
                    System.Threading.Thread.Sleep(1500);
                    RunOnUiThread(() =>
                    {
                        StartActivity(typeof(MainTitleActivity));
                        Finish();
                    });
                });
            }
            else
            {
                Task.Run(() =>
                {
                    System.Threading.Thread.Sleep(1000);
                    RunOnUiThread(() =>
                    {
                        Toast.MakeText(ApplicationContext, "LTE/Wifi 연결 후 다시 실행 해주세요.", ToastLength.Short).Show();
                        FinishAffinity();
                        Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                    });
                });
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // After base disposal, a collection across every generation is requested.
            GC.Collect(GC.MaxGeneration);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Dispose();
        }
    }
}
