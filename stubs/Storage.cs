// Stand-in for XNA's Microsoft.Xna.Framework.Storage, which MonoGame does not have. There is no
// device to choose: the selector completes at once with a device whose containers are folders
// under RootPath (the user's local data folder, SavedGames/<container name>).
using System;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        public static string RootPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SavedGames");

        public bool IsConnected
        {
            get { return true; }
        }

        /// <summary>
        /// Calls the callback before returning, on the caller's thread, with a result already
        /// complete, unlike XNA, whose selector shows the Guide and completes later.
        /// </summary>
        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            return Complete(new StorageDevice(), callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedResult)result).Value;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            return Complete(new StorageContainer(Path.Combine(RootPath, displayName)), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((CompletedResult)result).Value;
        }

        private static IAsyncResult Complete(object value, AsyncCallback callback, object state)
        {
            CompletedResult result = new CompletedResult(value, state);
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }

        private class CompletedResult : IAsyncResult
        {
            public CompletedResult(object value, object state)
            {
                Value = value;
                AsyncState = state;
                AsyncWaitHandle = new ManualResetEvent(true);
            }

            public object Value { get; private set; }
            public object AsyncState { get; private set; }
            public WaitHandle AsyncWaitHandle { get; private set; }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        private string folder;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return File.Open(Path.Combine(folder, file), fileMode);
        }

        /// <summary>
        /// Does nothing here, unlike XNA, where disposing a container commits what was written to
        /// it.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
