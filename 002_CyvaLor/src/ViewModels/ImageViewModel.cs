/*
 * Holds one result image and fetches a cached local copy of it. Download is the entry point. It
 * returns early when there is no source, when a download is already running, or when a local copy
 * already exists. Otherwise it marks the image as downloading, names a cache file after the source
 * address and hands the work to ImageDownloadThrottler with three callbacks. Every callback clears
 * IsDownloading. Success sets LocalSource, which HasCompletedLoadingContent tests, and failure
 * sets DownloadFailed.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using CyvaLor.Core;
using CyvaLor.WebCore;

namespace CyvaLor.ViewModels
{
    /// <summary>
    /// An image of a result. Its properties mirror the model's Image by name and type, so the
    /// factory can copy them over. Download puts it through the throttler into the image cache,
    /// where LocalSource then points.
    /// </summary>
    public class ImageViewModel : ObservableObject, IEventBinder, IMediaContentObject
    {
        public const string CacheFolderName = "ImageCache";

        private string _source;
        public string Source
        {
            get { return _source; }
            set { SetBackingFieldAndNotify(ref _source, value); }
        }

        private string _alternate;
        public string Alternate
        {
            get { return _alternate; }
            set { SetBackingFieldAndNotify(ref _alternate, value); }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetBackingFieldAndNotify(ref _title, value); }
        }

        private int _width;
        public int Width
        {
            get { return _width; }
            set { SetBackingFieldAndNotify(ref _width, value); }
        }

        private int _height;
        public int Height
        {
            get { return _height; }
            set { SetBackingFieldAndNotify(ref _height, value); }
        }

        private double _scale = 1;
        public double Scale
        {
            get { return _scale; }
            set { SetBackingFieldAndNotify(ref _scale, value); }
        }

        private string _localSource;
        /// <summary>
        /// The cached copy (ms-appdata:///local/ImageCache/...), set once the download is done.
        /// </summary>
        public string LocalSource
        {
            get { return _localSource; }
            set { SetBackingFieldAndNotify(ref _localSource, value); }
        }

        private bool _isDownloading;
        [XmlIgnore]
        [ViewModelFactory.IgnoreCopy]
        public bool IsDownloading
        {
            get { return _isDownloading; }
            set { SetBackingFieldAndNotify(ref _isDownloading, value); }
        }

        /// <summary>
        /// Unlike IsDownloading, this flag is saved by XmlSerializer. It does not block a later
        /// Download call, which clears it before trying again.
        /// </summary>
        private bool _downloadFailed;
        public bool DownloadFailed
        {
            get { return _downloadFailed; }
            set { SetBackingFieldAndNotify(ref _downloadFailed, value); }
        }

        /// <summary>
        /// BindEvents and UnbindEvents only flip this flag; this type subscribes to no events of
        /// its own.
        /// </summary>
        [XmlIgnore]
        [ViewModelFactory.IgnoreCopy]
        public bool IsBound { get; set; }

        public void BindEvents()
        {
            IsBound = true;
        }

        public void UnbindEvents()
        {
            IsBound = false;
        }

        /// <summary>
        /// The structure counts as loaded only when both sizes are positive, so an image with width
        /// 300 and height 0 is still incomplete.
        /// </summary>
        public bool HasCompletedLoadingStructure()
        {
            return Width > 0 && Height > 0;
        }

        /// <summary>
        /// LocalSource is set by the success callback of Download, or comes back when a saved image
        /// is read, since it is not XmlIgnore.
        /// </summary>
        public bool HasCompletedLoadingContent()
        {
            return LocalSource != null;
        }

        public void Download()
        {
            // These guards keep one image from being fetched twice or for nothing. A failed
            // download leaves LocalSource null, so calling Download again retries.
            if (string.IsNullOrEmpty(Source) || IsDownloading || LocalSource != null)
            {
                return;
            }
            // IsDownloading is raised before the throttler is called, so a second Download call
            // made in the meantime stops at the guard above.
            IsDownloading = true;
            DownloadFailed = false;
            // A hash of the address names the cached file, so one image is stored once.
            var fileName = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Source))).ToLowerInvariant() + ".png";
            // The file name is 40 lowercase hex characters, because SHA-1 yields 20 bytes,
            // followed by .png. The first callback only clears IsDownloading and leaves
            // LocalSource null and DownloadFailed false. The second ignores the width and height
            // it receives and points LocalSource at the cache file. The third records the failure.
            ImageDownloadThrottler.Instance.AddDownload(Source, fileName,
                () => { IsDownloading = false; },
                (width, height) =>
                {
                    IsDownloading = false;
                    LocalSource = "ms-appdata:///local/" + CacheFolderName + "/" + fileName;
                },
                () =>
                {
                    IsDownloading = false;
                    DownloadFailed = true;
                });
        }
    }
}
