using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Windows.Storage;

namespace CyvaLor.Core
{
    /// <summary>
    /// Writes objects to XML files in the local or roaming folder and reads them back.
    /// </summary>
    public static class SerializeReaderWriter
    {
        private static readonly Dictionary<string, SemaphoreSlim> _fileLocks = new Dictionary<string, SemaphoreSlim>();

        /// <summary>
        /// With queued set, a write waits for the earlier writes of the same file to finish, so
        /// callers that do not await their writes still leave the newest content in the file.
        /// </summary>
        public static async Task Write<T>(T obj, string fileName, bool roaming = false, bool queued = false)
        {
            SemaphoreSlim fileLock = null;
            if (queued)
            {
                lock (_fileLocks)
                {
                    string key = roaming + ":" + fileName;
                    if (!_fileLocks.TryGetValue(key, out fileLock))
                        _fileLocks[key] = fileLock = new SemaphoreSlim(1);
                }
                await fileLock.WaitAsync();
            }
            try
            {
                // Serialized in memory first, so a failing serializer leaves the old file in place.
                var buffer = new MemoryStream();
                new XmlSerializer(typeof(T)).Serialize(buffer, obj);
                StorageFile file = await Utilities.GetStorageFolder(roaming).CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);
                using (var stream = await file.OpenStreamForWriteAsync())
                {
                    buffer.Position = 0;
                    await buffer.CopyToAsync(stream);
                }
            }
            finally
            {
                if (fileLock != null)
                    fileLock.Release();
            }
        }

        /// <summary>
        /// Gives null (default) when the file is missing or cannot be deserialized.
        /// </summary>
        public static async Task<T> Read<T>(string fileName, bool roaming)
        {
            try
            {
                StorageFile file = await Utilities.GetStorageFolder(roaming).GetFileAsync(fileName);
                using (var stream = await file.OpenStreamForReadAsync())
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
