// Stand-in for the Android device API (Android.Graphics, Android.Graphics.Drawables, Android.Media): only what the Lanraria app calls.
using System;
using System.Globalization;
using System.IO;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        Color(int argb)
        {
            this.argb = argb;
        }

        public static Color Argb(int alpha, int red, int green, int blue)
        {
            return new Color((alpha << 24) | (red << 16) | (green << 8) | blue);
        }

        /// <summary>#RRGGBB or #AARRGGBB.</summary>
        public static Color ParseColor(string colorString)
        {
            // This stub parses only hex strings and throws FormatException on anything else, while
            // Android also accepts color names such as "red" and throws IllegalArgumentException
            // on an unknown color.
            uint value = uint.Parse(colorString.TrimStart('#'), NumberStyles.HexNumber);
            if (colorString.Length == 7)
                value |= 0xFF000000;
            return new Color(unchecked((int)value));
        }

        public static Color White => new Color(unchecked((int)0xFFFFFFFF));

        public static Color Black => new Color(unchecked((int)0xFF000000));

        public static implicit operator int(Color color)
        {
            return color.argb;
        }

        public override string ToString()
        {
            return "#" + argb.ToString("X8");
        }
    }

    public class Point : Java.Lang.Object
    {
        public int X;
        public int Y;

        public Point()
        {
        }

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    public class Rect
    {
        /// <summary>
        /// The arguments are ignored and no edges are stored, unlike Android's Rect.
        /// </summary>
        public Rect(int left, int top, int right, int bottom)
        {
        }
    }

    public class Bitmap : Java.Lang.Object
    {
    }

    public class BitmapFactory
    {
        /// <summary>
        /// This stub always returns an empty Bitmap, while Android returns null when the bytes
        /// cannot be decoded.
        /// </summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            return new Bitmap();
        }
    }

    public class Paint
    {
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        internal Drawable()
        {
        }

        /// <summary>
        /// The stream is read to its end and an empty Drawable is returned, while Android returns
        /// null for data it cannot decode.
        /// </summary>
        public static Drawable CreateFromStream(Stream stream, string srcName)
        {
            stream.CopyTo(Stream.Null);
            return new Drawable();
        }
    }

    public class GradientDrawable : Drawable
    {
    }
}

namespace Android.Media
{
    public enum Stream
    {
        Music = 3
    }

    /// <summary>Plays nothing: logs what it is asked to do on the device log; the `media end` command completes the playing one.
    /// It keeps Android's states: a call in a state where Android refuses it throws IllegalStateException; a network
    /// source takes the device's buffering time to prepare, on the calling thread for Prepare, in the background for PrepareAsync.</summary>
    public class MediaPlayer : Java.Lang.Object
    {
        enum State
        {
            Idle,
            Initialized,
            Preparing,
            Prepared,
            Started,
            Paused,
            Stopped,
            PlaybackCompleted
        }

        readonly Phone.Device device = Phone.Device.Current;
        string source;
        State state;
        int preparation;

        public event EventHandler Completion;

        public event EventHandler<ErrorEventArgs> Error;

        public event EventHandler Prepared;

        public class ErrorEventArgs : EventArgs
        {
        }

        public bool IsPlaying => state == State.Started;

        /// <summary>
        /// Empty body in this stub; Android applies the stream type to playback.
        /// </summary>
        public void SetAudioStreamType(Stream streamtype)
        {
        }

        public void SetScreenOnWhilePlaying(bool screenOn)
        {
        }

        public void SetWakeMode(Android.Content.Context context, Android.OS.WakeLockFlags mode)
        {
        }

        public void SetDataSource(string path)
        {
            Move("setDataSource", State.Initialized, State.Idle);
            source = path;
        }

        public void SetDataSource(Java.IO.FileDescriptor fd, long offset, long length)
        {
            Move("setDataSource", State.Initialized, State.Idle);
            source = fd.FilePath.Substring(fd.FilePath.IndexOf("Assets")) + " (" + offset + ", " + length + ")";
        }

        public void Prepare()
        {
            Move("prepare", State.Prepared, State.Initialized, State.Stopped);
            device.Write("media", "prepare " + source);
            if (Streamed)
                System.Threading.Thread.Sleep(device.Buffering);
        }

        public void PrepareAsync()
        {
            Move("prepareAsync", State.Preparing, State.Initialized, State.Stopped);
            device.Write("media", "prepare " + source);
            int preparing = ++preparation;
            System.Threading.Tasks.Task.Delay(Streamed ? device.Buffering : 0).ContinueWith(_ => device.Post(() =>
            {
                if (state != State.Preparing || preparing != preparation)
                    return;
                state = State.Prepared;
                Prepared?.Invoke(this, EventArgs.Empty);
            }));
        }

        public void Start()
        {
            Move("start", State.Started, State.Prepared, State.Started, State.Paused, State.PlaybackCompleted);
            device.Players.Remove(this);
            device.Players.Add(this);
            device.Write("media", "start " + source);
        }

        public void Pause()
        {
            Move("pause", State.Paused, State.Started, State.Paused, State.PlaybackCompleted);
            device.Players.Remove(this);
            device.Write("media", "pause " + source);
        }

        public void Stop()
        {
            Move("stop", State.Stopped, State.Prepared, State.Started, State.Stopped, State.Paused, State.PlaybackCompleted);
            device.Players.Remove(this);
            device.Write("media", "stop " + source);
        }

        public void Reset()
        {
            state = State.Idle;
            preparation++;
            device.Players.Remove(this);
            device.Write("media", "reset");
            source = null;
        }

        protected override void Dispose(bool disposing)
        {
            device.Players.Remove(this);
            base.Dispose(disposing);
        }

        internal void End()
        {
            state = State.PlaybackCompleted;
            device.Players.Remove(this);
            Completion?.Invoke(this, EventArgs.Empty);
        }

        bool Streamed => source != null && source.StartsWith("http");

        void Move(string method, State to, params State[] valid)
        {
            if (Array.IndexOf(valid, state) < 0)
                throw new Java.Lang.IllegalStateException(method + " called in state " + state);
            state = to;
        }
    }
}
