global using Activity = Android.App.Activity;
