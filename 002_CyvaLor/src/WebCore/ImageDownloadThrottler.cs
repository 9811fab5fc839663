/*
 * Queues image downloads by URI and runs at most DownloadLimit of them at once through one shared
 * instance. AddDownload records the target file name and callbacks, then calls StartDownload,
 * which takes one queued entry if a slot is free. StartDownload fetches the URI, decodes the
 * image, re-encodes it as PNG in the local cache folder and reports the result through the
 * callbacks. When a download ends it frees its slot and calls StartDownload again, so the queue
 * drains without further calls. Cancel drops every entry still waiting and reports each one as
 * canceled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CyvaLor.Core;
using Windows.Web.Http;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.Graphics.Imaging;

namespace CyvaLor.WebCore
{
    public class ImageDownloadThrottler
    {
        public delegate void ImageDownloadCanceled();
        /// <summary>
        /// Receives the decoded frame's pixel width and height, not any DPI-scaled size.
        /// </summary>
        public delegate void ImageDownloadComplete(float width, float height);
        public delegate void ImageDownloadFailed();

        protected bool Canceling { get; set; }

        private static ImageDownloadThrottler _instance;
        public static ImageDownloadThrottler Instance
        {
            get { if(_instance == null) { _instance = new ImageDownloadThrottler(); } return _instance; }
        }

        /// <summary>
        /// Maps each source URI to its target file name and its canceled, complete and failed
        /// callbacks, in Item1 to Item4.
        /// </summary>
        private Dictionary<string, Tuple<string, ImageDownloadCanceled, ImageDownloadComplete, ImageDownloadFailed>> QueuedDownloads { get; set; }
        public int DownloadLimit { get; set; }

        private ImageDownloadThrottler()
        {
            QueuedDownloads = new Dictionary<string, Tuple<string, ImageDownloadCanceled, ImageDownloadComplete, ImageDownloadFailed>>();
            // One core is left free, then the limit is clamped to the range 1 to 4. For example, 8
            // cores give 7, which becomes 4, and 1 core gives 0, which becomes 1. The clamp runs
            // only here, so a value set later through the property is used as given.
            DownloadLimit = (Environment.ProcessorCount - 1);
            Canceling = false;

            if (DownloadLimit < 1) { DownloadLimit = 1; }
            if (DownloadLimit > 4) { DownloadLimit = 4; }
        }

        private int ActiveDownloads = 0;
        public void AddDownload(string uri, string filename, ImageDownloadCanceled canceled, ImageDownloadComplete complete, ImageDownloadFailed failed)
        {
            // Only URIs still waiting in the queue are checked here. A URI already taken out for
            // downloading can be queued again.
            if (QueuedDownloads.ContainsKey(uri))
            {
                return;
            }
            QueuedDownloads.Add(uri, new Tuple<string, ImageDownloadCanceled, ImageDownloadComplete, ImageDownloadFailed>(filename, canceled, complete, failed));
            StartDownload();
        }

        private async void StartDownload()
        {
            // Each call starts at most one download. Calls made while all slots are busy return at
            // once, and the queue is picked up again by the recursive call after a running
            // download finishes.
            if (ActiveDownloads < DownloadLimit && !Canceling)
            {
                if (QueuedDownloads.Keys.Count > 0)
                {
                    // The entry comes from whichever key the dictionary enumerates first. It is
                    // removed before the download starts.
                    string uri = QueuedDownloads.Keys.First();
                    string filename = QueuedDownloads[uri].Item1;
                    var canceled = QueuedDownloads[uri].Item2;
                    var complete = QueuedDownloads[uri].Item3;
                    var failed = QueuedDownloads[uri].Item4;
                    QueuedDownloads.Remove(uri);

                    Uri imageUri = new Uri(uri);
                    try
                    {
                        ++ActiveDownloads;
                        SystemLog.Instance.Write("Starting request for image @ " + uri + " to " + filename, null);
                        using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, imageUri))
                        {
                            var httpClient = new HttpClient();
                            using (HttpResponseMessage response = await httpClient.SendRequestAsync(request, HttpCompletionOption.ResponseContentRead))
                            {
                                SystemLog.Instance.Write("Finished request for image @ " + uri + " to " + filename, null);
                                response.EnsureSuccessStatusCode();
                                // A response that is not an image type is thrown as a generic
                                // exception, so it reaches the failed callback.
                                if (WebUtility.IsImageContentType(response.Content.Headers.ContentType) == false) throw new Exception();

                                var stream = new InMemoryRandomAccessStream();
                                await response.Content.WriteToStreamAsync(stream);
                                stream.Seek(0);
                                var decoder = await BitmapDecoder.CreateAsync(stream);

                                var frame = await decoder.GetFrameAsync(0);

                                var provider = await frame.GetPixelDataAsync();
                                var pixels = provider.DetachPixelData();

                                var folder = await ApplicationData.Current.LocalFolder.CreateFolderAsync(ViewModels.ImageViewModel.CacheFolderName, CreationCollisionOption.OpenIfExists);
                                StorageFile file = await folder.CreateFileAsync(filename, CreationCollisionOption.ReplaceExisting);

                                using (IRandomAccessStream wstream = await file.OpenAsync(FileAccessMode.ReadWrite))
                                {
                                    // The pixels are always stored as PNG at 96 DPI, whatever the
                                    // source format was, and any existing file with the same name
                                    // is replaced.
                                    BitmapEncoder encoder = await BitmapEncoder.CreateAsync(BitmapEncoder.PngEncoderId, wstream);
                                    encoder.SetPixelData(
                                    frame.BitmapPixelFormat,
                                    frame.BitmapAlphaMode,
                                    frame.PixelWidth,
                                    frame.PixelHeight,
                                    96.0, 96.0,
                                    pixels);
                                    await encoder.FlushAsync();
                                    if (complete != null) complete(frame.PixelWidth, frame.PixelHeight);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // The failed callback also handles a cancellation when no canceled
                        // callback was given.
                        if (e is TaskCanceledException && canceled != null)
                        {
                            canceled();
                        }
                        else if (failed != null)
                        {
                            failed();
                        }
                    }
                    finally
                    {
                        --ActiveDownloads;
                    }
                    // This call pulls the next queued entry into the slot just freed.
                    StartDownload();
                }
            }
        }

        /// <summary>
        /// Only waiting entries are dropped. Downloads already running go on and still report
        /// through their own callbacks.
        /// </summary>
        public void Cancel()
        {
            Canceling = true;
            foreach (var q in QueuedDownloads)
            {
                if (q.Value.Item2 != null)
                {
                    q.Value.Item2();
                }
            }
            QueuedDownloads.Clear();
            Canceling = false;
        }
    }
}
