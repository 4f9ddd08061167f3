/*
 * Extends the framework WebClient with uncached, optionally compressed, conditional HTTP fetches
 * whose bodies go to ParseStream, which subclasses override to read the data. Get fetches
 * synchronously and keeps the response ETag, which GetWebRequest sends as If-None-Match on the
 * next request. GetAsync runs Get on a BackgroundWorker. A call made while a fetch is running
 * cancels that fetch and queues its own URI, and the completion handler starts the queued fetch
 * before any callback runs. ETag and the pending callback are state shared by all calls on one
 * instance.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Net.NetworkInformation;

namespace MilariaNews
{
    public class WebClient : System.Net.WebClient
    {
        /// <summary>
        /// Value set by the caller; the callback receives this client as its first argument and can
        /// read it back.
        /// </summary>
        private object _tag;
        /// <summary>
        /// Each GetAsync call replaces the stored callback, so only the latest one runs.
        /// </summary>
        private Action<object, RunWorkerCompletedEventArgs> _completed;
        private string _agent = "MilariaNews 1.0.0";
        private bool _gzip = true;
        private string _etag = string.Empty;
        private int _timeout = 5000;
        private BackgroundWorker _worker = new BackgroundWorker();
        /// <summary>
        /// URI queued by GetAsync while the worker was busy; the completion handler starts it in
        /// place of the callback.
        /// </summary>
        private Uri _next;

        public WebClient()
        {
            // Bypasses local caches; GetWebRequest copies this policy onto each request.
            CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
            _worker.DoWork += GetAsyncWorker_DoWork;
            _worker.RunWorkerCompleted += GetAsyncWorker_RunWorkerCompleted;
            _worker.WorkerSupportsCancellation = true;
        }

        #region Property

        /// <summary>
        /// Checks only that a network interface is up, not that the server can be reached.
        /// </summary>
        public bool IsAvailable { get { return NetworkInterface.GetIsNetworkAvailable(); } }

        public string UserAgent { get { return _agent; } set { _agent = value; } }

        public bool AllowGzip { get { return _gzip; } set { _gzip = value; } }

        public string ETag { get { return _etag; } set { _etag = value; } }

        public object Tag { get { return _tag; } set { _tag = value; } }

        public int TimeOut { get { return _timeout; } set { _timeout = value; } }

        #endregion //Property

        #region Method

        public void Get(Uri uri)
        {
            // Without a network this throws before any request is made; under GetAsync the
            // exception reaches the callback as the event's Error.
            if (!IsAvailable) throw new ApplicationException("not available");
            using (var stream = OpenRead(uri))
            {
                try
                {
                    // A response without an ETag clears the stored one, so the next request is
                    // unconditional.
                    var etag = ResponseHeaders.Get(HttpResponseHeader.ETag.ToString());
                    ETag = string.IsNullOrEmpty(etag) ? string.Empty : etag;
                    foreach (var key in ResponseHeaders.AllKeys)
                    {
                        Debug.WriteLine("ResponseHeaders {0} = {1}", key, ResponseHeaders[key]);
                    }
                    Parse(stream);
                }
                catch (WebException e)
                {
                    // Only a response whose HTTP status is below 400 is let pass; a failure while
                    // reading the body has no such response and reaches the caller.
                    if (!(e.Response is HttpWebResponse response) || (int) response.StatusCode >= 400) throw;
                }
            }
        }

        public void GetAsync(Uri uri, Action<object, RunWorkerCompletedEventArgs> completed = null)
        {
            _completed = completed;
            // A fetch still running is cancelled, and this one starts when it has ended.
            if (_worker.IsBusy) { _worker.CancelAsync(); _next = uri; return; }
            _worker.RunWorkerAsync(uri);
        }

        public void Parse(Stream stream) { ParseStream(stream); }

        protected virtual void ParseStream(Stream stream) { }

        # region Override

        protected override WebRequest GetWebRequest(Uri uri)
        {
            var request = base.GetWebRequest(uri) as HttpWebRequest;
            // A null proxy sends the request directly, without any system proxy.
            request.Proxy = null;
            request.CachePolicy = CachePolicy;
            if (!string.IsNullOrEmpty(UserAgent)) request.UserAgent = UserAgent;
            // Lets the server answer not-modified while the stored ETag still matches.
            if (!string.IsNullOrEmpty(ETag)) request.Headers.Add(HttpRequestHeader.IfNoneMatch, ETag);
            if (AllowGzip)
            {
                request.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip,deflate");
                // The response is decompressed automatically, so ParseStream receives plain bytes.
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            }
            foreach (var key in request.Headers.AllKeys)
            {
                Debug.WriteLine("RequestHeaders {0} = {1}", key, request.Headers[key]);
            }
            return request;
        }

        #endregion //Override

        # region EventHandler

        private void GetAsyncWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            var uri = e.Argument as Uri;
            if (worker == null || uri == null) throw new ArgumentException();
            // Cancellation is checked only before and after Get; a fetch already running is not
            // interrupted, so a queued URI waits for it to finish.
            if (!worker.CancellationPending) Get(uri);
            if (worker.CancellationPending) e.Cancel = true;
        }

        private void GetAsyncWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A fetch cancelled for a newer one gives way to it, and the callback waits for that.
            if (_next != null) { var uri = _next; _next = null; _worker.RunWorkerAsync(uri); return; }
            try
            {
                if (_completed != null) _completed(this, e);
            }
            finally
            {
                // Cleared even if the callback throws, so a later completion does not call it
                // again.
                _completed = null;
            }
        }

        #endregion //EventHandler

        #endregion //Method
    }
}
