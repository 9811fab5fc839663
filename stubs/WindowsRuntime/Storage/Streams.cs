// Stand-in for Windows.Storage.Streams: buffers and streams over System.IO streams.
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Length { get; set; }
    }

    public interface IInputStream : IDisposable { }

    public interface IOutputStream : IDisposable
    {
        IAsyncOperationWithProgress<uint, uint> WriteAsync(IBuffer buffer);
        IAsyncOperation<bool> FlushAsync();
    }

    public interface IRandomAccessStream : IInputStream, IOutputStream
    {
        ulong Size { get; }
        void Seek(ulong position);
    }

    public interface IRandomAccessStreamReference { }

    /// <summary>A buffer over a byte array.</summary>
    public sealed class Buffer : IBuffer
    {
        internal Buffer(byte[] data) { Data = data; Length = (uint)data.Length; }
        internal byte[] Data { get; }
        public uint Length { get; set; }
        /// <summary>
        /// Length can be set above the array's size without a check, while the real buffer rejects
        /// a Length above its Capacity; this copy then throws.
        /// </summary>
        internal byte[] ToArray() => Length == Data.Length ? Data : Data.AsSpan(0, (int)Length).ToArray();
    }

    /// <summary>A WinRT stream over a .NET stream; the extensions hand the .NET stream back.</summary>
    public class RandomAccessStream : IRandomAccessStream
    {
        internal RandomAccessStream(Stream stream) { Stream = stream; }
        internal Stream Stream { get; }

        public ulong Size => (ulong)Stream.Length;
        public void Seek(ulong position) => Stream.Position = (long)position;

        public IAsyncOperationWithProgress<uint, uint> WriteAsync(IBuffer buffer) =>
            AsyncInfo.RunWithProgress<uint, uint>(async ct =>
            {
                byte[] data = ((Buffer)buffer).ToArray();
                await Stream.WriteAsync(data, 0, data.Length, ct);
                return (uint)data.Length;
            });

        public IAsyncOperation<bool> FlushAsync() =>
            AsyncInfo.Run(async ct => { await Stream.FlushAsync(ct); return true; });

        public void Dispose() => Stream.Dispose();
    }

    public sealed class InMemoryRandomAccessStream : RandomAccessStream
    {
        public InMemoryRandomAccessStream() : base(new MemoryStream()) { }
    }

    public sealed class DataWriter : IDisposable
    {
        private readonly IOutputStream _stream;
        private readonly MemoryStream _pending = new MemoryStream();

        public DataWriter(IOutputStream outputStream) { _stream = outputStream; }

        public uint WriteString(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            _pending.Write(bytes, 0, bytes.Length);
            return (uint)bytes.Length;
        }

        public IAsyncOperation<uint> StoreAsync() =>
            AsyncInfo.Run(async ct =>
            {
                uint written = await _stream.WriteAsync(new Buffer(_pending.ToArray()));
                _pending.SetLength(0);
                return written;
            });

        public IAsyncOperation<bool> FlushAsync() => _stream.FlushAsync();

        public void Dispose() => _stream.Dispose();
    }
}

namespace System.IO
{
    using global::Windows.Storage;
    using global::Windows.Storage.Streams;

    /// <summary>Stand-in for the WinRT interop stream extensions.</summary>
    public static class WindowsRuntimeStreamExtensions
    {
        /// <summary>
        /// Returns the wrapped .NET stream itself, not a buffered adapter as the real extension
        /// does, so only streams made by this stub can be passed.
        /// </summary>
        public static Stream AsStreamForWrite(this IOutputStream windowsRuntimeStream) =>
            ((RandomAccessStream)windowsRuntimeStream).Stream;

        public static IOutputStream AsOutputStream(this Stream stream) => new RandomAccessStream(stream);
    }

    /// <summary>Stand-in for the WinRT interop storage extensions.</summary>
    public static class WindowsRuntimeStorageExtensions
    {
        public static Task<Stream> OpenStreamForReadAsync(this IStorageFile windowsRuntimeFile) =>
            Task.FromResult<Stream>(new FileStream(((StorageFile)windowsRuntimeFile).Path, FileMode.Open, FileAccess.Read, FileShare.Read));

        public static Task<Stream> OpenStreamForWriteAsync(this IStorageFile windowsRuntimeFile) =>
            Task.FromResult<Stream>(new FileStream(((StorageFile)windowsRuntimeFile).Path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read));
    }
}
