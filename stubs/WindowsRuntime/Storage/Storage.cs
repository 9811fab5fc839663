// Stand-in for Windows.Storage: app folders and files as directories under $WINRT_APPDATA (default ./.appdata).
using System;
using System.IO;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Storage
{
    /// <summary>
    /// Only two members are defined; the real enum also has GenerateUniqueName and FailIfExists, so
    /// those options cannot be passed to these methods.
    /// </summary>
    public enum CreationCollisionOption { ReplaceExisting = 1, OpenIfExists = 3 }

    public enum FileAccessMode { Read = 0, ReadWrite = 1 }

    public interface IStorageItem
    {
        string Name { get; }
        string Path { get; }
    }

    public interface IStorageFile : IStorageItem, IRandomAccessStreamReference { }

    public interface IStorageFolder : IStorageItem { }

    public sealed class ApplicationData
    {
        private static ApplicationData _current;

        private ApplicationData(string root)
        {
            LocalFolder = StorageFolder.Open(global::System.IO.Path.Combine(root, "Local"));
            RoamingFolder = StorageFolder.Open(global::System.IO.Path.Combine(root, "Roaming"));
            TemporaryFolder = StorageFolder.Open(global::System.IO.Path.Combine(root, "Temp"));
            LocalSettings = ApplicationDataContainer.Load(global::System.IO.Path.Combine(root, "LocalSettings.json"));
            RoamingSettings = ApplicationDataContainer.Load(global::System.IO.Path.Combine(root, "RoamingSettings.json"));
        }

        /// <summary>The app's data, rooted at $WINRT_APPDATA or ./.appdata.</summary>
        public static ApplicationData Current
        {
            get
            {
                if (_current == null)
                {
                    string root = Environment.GetEnvironmentVariable("WINRT_APPDATA");
                    _current = new ApplicationData(global::System.IO.Path.GetFullPath(string.IsNullOrEmpty(root) ? ".appdata" : root));
                }
                return _current;
            }
        }

        public StorageFolder LocalFolder { get; }
        public StorageFolder RoamingFolder { get; }
        public StorageFolder TemporaryFolder { get; }
        public ApplicationDataContainer LocalSettings { get; }
        public ApplicationDataContainer RoamingSettings { get; }
    }

    public sealed class StorageFolder : IStorageFolder
    {
        private StorageFolder(string path) { Path = path; }

        internal static StorageFolder Open(string path)
        {
            Directory.CreateDirectory(path);
            return new StorageFolder(path);
        }

        public string Name => global::System.IO.Path.GetFileName(Path);
        public string Path { get; }

        /// <summary>
        /// The cancellation token passed in is never read, so these operations cannot be cancelled
        /// as the real ones can.
        /// </summary>
        public IAsyncOperation<StorageFile> GetFileAsync(string name) =>
            AsyncInfo.Run(ct =>
            {
                string path = global::System.IO.Path.Combine(Path, name);
                if (!File.Exists(path))
                {
                    throw new FileNotFoundException("The system cannot find the file specified.", path);
                }
                return Task.FromResult(new StorageFile(path));
            });

        public IAsyncOperation<StorageFile> CreateFileAsync(string desiredName, CreationCollisionOption options) =>
            AsyncInfo.Run(ct =>
            {
                string path = global::System.IO.Path.Combine(Path, desiredName);
                if (!File.Exists(path) || options == CreationCollisionOption.ReplaceExisting)
                {
                    File.WriteAllBytes(path, Array.Empty<byte>());
                }
                return Task.FromResult(new StorageFile(path));
            });

        public IAsyncOperation<StorageFolder> CreateFolderAsync(string desiredName, CreationCollisionOption options) =>
            AsyncInfo.Run(ct =>
            {
                string path = global::System.IO.Path.Combine(Path, desiredName);
                if (options == CreationCollisionOption.ReplaceExisting && Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
                return Task.FromResult(Open(path));
            });
    }

    public sealed class StorageFile : IStorageFile
    {
        internal StorageFile(string path) { Path = path; }

        public string Name => global::System.IO.Path.GetFileName(Path);
        public string Path { get; }

        /// <summary>Resolves ms-appx:/// to the app's output folder and ms-appdata:///local|roaming|temp/ to the app data folders.</summary>
        public static IAsyncOperation<StorageFile> GetFileFromApplicationUriAsync(Uri uri) =>
            AsyncInfo.Run(ct =>
            {
                string relative = Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/');
                string root;
                if (uri.Scheme == "ms-appx")
                {
                    root = AppContext.BaseDirectory;
                }
                else if (uri.Scheme == "ms-appdata")
                {
                    int slash = relative.IndexOf('/');
                    string area = slash < 0 ? relative : relative.Substring(0, slash);
                    relative = slash < 0 ? "" : relative.Substring(slash + 1);
                    root = area == "local" ? ApplicationData.Current.LocalFolder.Path :
                        area == "roaming" ? ApplicationData.Current.RoamingFolder.Path :
                        area == "temp" ? ApplicationData.Current.TemporaryFolder.Path :
                        throw new ArgumentException("Value does not fall within the expected range.", nameof(uri));
                }
                else
                {
                    throw new ArgumentException("Value does not fall within the expected range.", nameof(uri));
                }
                string path = global::System.IO.Path.Combine(root, relative.Replace('/', global::System.IO.Path.DirectorySeparatorChar));
                if (!File.Exists(path))
                {
                    throw new FileNotFoundException("The system cannot find the file specified.", path);
                }
                return Task.FromResult(new StorageFile(path));
            });

        public IAsyncAction DeleteAsync() => AsyncInfo.Run(ct => { File.Delete(Path); return Task.CompletedTask; });

        public IAsyncOperation<IRandomAccessStream> OpenAsync(FileAccessMode accessMode) =>
            AsyncInfo.Run(ct => Task.FromResult<IRandomAccessStream>(new RandomAccessStream(accessMode == FileAccessMode.Read
                ? new FileStream(Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)
                : new FileStream(Path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read))));

        /// <summary>Writes go to a copy of the file, which replaces it on CommitAsync.</summary>
        public IAsyncOperation<StorageStreamTransaction> OpenTransactedWriteAsync() =>
            AsyncInfo.Run(ct =>
            {
                string temp = Path + ".~transaction";
                File.Copy(Path, temp, true);
                return Task.FromResult(new StorageStreamTransaction(Path, temp));
            });
    }

    public sealed class StorageStreamTransaction : IDisposable
    {
        private readonly string _target;
        private readonly string _temp;

        internal StorageStreamTransaction(string target, string temp)
        {
            _target = target;
            _temp = temp;
            Stream = new RandomAccessStream(new FileStream(temp, FileMode.Open, FileAccess.ReadWrite, FileShare.None));
        }

        public IRandomAccessStream Stream { get; }

        public IAsyncAction CommitAsync() =>
            AsyncInfo.Run(ct =>
            {
                Stream.Dispose();
                File.Move(_temp, _target, true);
                return Task.CompletedTask;
            });

        public void Dispose()
        {
            Stream.Dispose();
            if (File.Exists(_temp))
            {
                File.Delete(_temp);
            }
        }
    }
}
