// Stand-in for Windows.Graphics.Imaging: decode (PNG, GIF, JPEG...) and PNG encode through StbImageSharp/StbImageWriteSharp.
using System;
using System.IO;
using System.Threading.Tasks;
using StbImageSharp;
using StbImageWriteSharp;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Graphics.Imaging
{
    public enum BitmapPixelFormat { Unknown = 0, Rgba8 = 30 }

    public enum BitmapAlphaMode { Premultiplied = 0, Straight = 1 }

    public sealed class PixelDataProvider
    {
        private readonly byte[] _pixels;
        internal PixelDataProvider(byte[] pixels) { _pixels = pixels; }
        public byte[] DetachPixelData() => _pixels;
    }

    /// <summary>The decoded image as straight-alpha RGBA8.</summary>
    public sealed class BitmapFrame
    {
        private readonly ImageResult _image;
        internal BitmapFrame(ImageResult image) { _image = image; }

        /// <summary>
        /// In this stub every image decodes to straight-alpha RGBA8, whereas a Windows decoder
        /// reports the frame's own pixel format and alpha mode.
        /// </summary>
        public BitmapPixelFormat BitmapPixelFormat => BitmapPixelFormat.Rgba8;
        public BitmapAlphaMode BitmapAlphaMode => BitmapAlphaMode.Straight;
        public uint PixelWidth => (uint)_image.Width;
        public uint PixelHeight => (uint)_image.Height;

        public IAsyncOperation<PixelDataProvider> GetPixelDataAsync() =>
            AsyncInfo.FromResult(new PixelDataProvider((byte[])_image.Data.Clone()));
    }

    public sealed class BitmapDecoder
    {
        private readonly BitmapFrame _frame;
        private BitmapDecoder(BitmapFrame frame) { _frame = frame; }

        public static IAsyncOperation<BitmapDecoder> CreateAsync(IRandomAccessStream stream) =>
            AsyncInfo.Run(async ct =>
            {
                var bytes = new MemoryStream();
                await ((RandomAccessStream)stream).Stream.CopyToAsync(bytes, ct);
                return new BitmapDecoder(new BitmapFrame(ImageResult.FromMemory(bytes.ToArray(), StbImageSharp.ColorComponents.RedGreenBlueAlpha)));
            });

        public IAsyncOperation<BitmapFrame> GetFrameAsync(uint frameIndex)
        {
            if (frameIndex != 0)
            {
                throw new ArgumentOutOfRangeException(nameof(frameIndex));
            }
            return AsyncInfo.FromResult(_frame);
        }
    }

    public sealed class BitmapEncoder
    {
        private readonly Stream _stream;
        private byte[] _pixels;
        private int _width;
        private int _height;

        private BitmapEncoder(Stream stream) { _stream = stream; }

        public static Guid PngEncoderId { get; } = new Guid("6b7347b6-6c60-4f41-8a47-4b0a6b4e6c21");

        public static IAsyncOperation<BitmapEncoder> CreateAsync(Guid encoderId, IRandomAccessStream stream)
        {
            if (encoderId != PngEncoderId)
            {
                throw new ArgumentException("Only the PNG encoder is available.", nameof(encoderId));
            }
            return AsyncInfo.FromResult(new BitmapEncoder(((RandomAccessStream)stream).Stream));
        }

        /// <summary>Keeps the RGBA8 pixels (the only format the decoder gives) for FlushAsync; the DPI values are not stored.</summary>
        public void SetPixelData(BitmapPixelFormat pixelFormat, BitmapAlphaMode alphaMode, uint width, uint height, double dpiX, double dpiY, byte[] pixels)
        {
            // pixelFormat and alphaMode are ignored as well, so the bytes are always written as
            // straight RGBA8, unlike Windows, which encodes them in the format given.
            _pixels = (byte[])pixels.Clone();
            _width = (int)width;
            _height = (int)height;
        }

        public IAsyncAction FlushAsync() =>
            AsyncInfo.Run(async ct =>
            {
                _stream.SetLength(0);
                new ImageWriter().WritePng(_pixels, _width, _height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, _stream);
                await _stream.FlushAsync(ct);
            });
    }
}
