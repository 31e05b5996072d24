// Stand-in for the Android device API (Java.Lang, Java.IO, Java.Util, Java.Interop as Xamarin binds them): only what the Lanraria app calls.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public Object()
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases nothing here; under Xamarin it frees the Java peer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public interface ICharSequence
    {
    }

    public class IllegalStateException : Exception
    {
        internal IllegalStateException(string message) : base(message)
        {
        }
    }

    public class String : Object, ICharSequence
    {
        private readonly string value;

        public String(string value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value;
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        internal File(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }

    public class FileDescriptor : Java.Lang.Object
    {
        internal string FilePath;
    }
}

namespace Java.Util
{
    // The app imports this namespace and uses nothing from it.
    internal static class Imported
    {
    }
}

namespace Java.Interop
{
    // The app imports this namespace and uses nothing from it.
    internal static class Imported
    {
    }
}
