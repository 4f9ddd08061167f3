// Stand-in for the maker's network library (namespaces Milaria.Net, Milaria.Net.Http).
// HttpClientFactory sends every request to the web service stand-in (stubs/Servers) when the
// environment variable MILARIA_WEB_SERVICE names it, e.g. http://127.0.0.1:8080/: the request
// https://host/path?query goes to http://127.0.0.1:8080/host/path?query.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Threading.Tasks;
using Milaria.Log;

namespace Milaria.Net
{
    public static class Network
    {
        /// <summary>Turns off the HTTP options that slow small requests down.</summary>
        public static void DisableOptions()
        {
            ServicePointManager.Expect100Continue = false;
            ServicePointManager.UseNagleAlgorithm = false;
        }

        public static event NetworkAvailabilityChangedEventHandler AvailabilityChanged
        {
            add { try { NetworkChange.NetworkAvailabilityChanged += value; } catch (Exception err) { Logger.Warn(typeof(Network), err); } }
            remove { try { NetworkChange.NetworkAvailabilityChanged -= value; } catch (Exception err) { Logger.Warn(typeof(Network), err); } }
        }
    }
}

namespace Milaria.Net.Http
{
    public static class HttpClientFactory
    {
        private const string ServiceVariable = "MILARIA_WEB_SERVICE";

        public static HttpClient Create() => Create(TimeSpan.FromSeconds(10));

        public static HttpClient Create(TimeSpan timeout)
        {
            var handler = new HttpClientHandler
            {
                AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate,
                UseProxy = false,
            };
            var service = Environment.GetEnvironmentVariable(ServiceVariable);
            var client = string.IsNullOrEmpty(service) ?
                new HttpClient(handler) :
                new HttpClient(new ServiceHandler(new Uri(service)) { InnerHandler = handler });
            client.Timeout = timeout;
            return client;
        }

        private class ServiceHandler : DelegatingHandler
        {
            public ServiceHandler(Uri service) { Service = service; }

            public Uri Service { get; }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken token)
            {
                var src = request.RequestUri;
                request.RequestUri = new Uri(Service, src.Host + src.PathAndQuery);
                return base.SendAsync(request, token);
            }
        }
    }

    /// <summary>Turns a response body into a value.</summary>
    public abstract class ContentConverterBase<T>
    {
        /// <summary>When true, a failed conversion gives default(T) instead of throwing.</summary>
        public bool IgnoreException { get; set; }

        public T Convert(Stream src)
        {
            try { return OnConvert(src); }
            catch (Exception err)
            {
                if (!IgnoreException) throw;
                this.LogWarn(err);
                return default;
            }
        }

        protected abstract T OnConvert(Stream src);
    }

    public class JsonContentConverter<T> : ContentConverterBase<T>
    {
        public JsonContentConverter() => IgnoreException = true;

        protected override T OnConvert(Stream src) => (T)new DataContractJsonSerializer(typeof(T)).ReadObject(src);
    }

    /// <summary>
    /// Fetches Uri at every Interval and hands each converted result to the subscribers. A failed
    /// fetch is tried again RetryCount times, RetryInterval apart.
    /// </summary>
    public class ServiceMonitor<T>
    {
        public ServiceMonitor(ContentConverterBase<T> converter)
        {
            _converter = converter;
            _timer = new Timer(_ => Tick());
        }

        public Uri Uri { get; set; }

        public SoftwareVersion Version { get; set; }

        public TimeSpan Interval { get; set; } = TimeSpan.FromHours(1);

        public TimeSpan RetryInterval { get; set; } = TimeSpan.FromMinutes(1);

        public int RetryCount { get; set; } = 5;

        protected TimeSpan Timeout { get; } = TimeSpan.FromSeconds(10);

        public void Subscribe(Action<Uri, T> callback) { lock (_subscribers) _subscribers.Add(callback); }

        public void Start() => Start(TimeSpan.Zero);

        /// <summary>Starts polling after the delay; a running monitor goes on as it is.</summary>
        public void Start(TimeSpan delay)
        {
            lock (_timer)
            {
                if (_running) return;
                _running = true;
                _failures = 0;
                Schedule(delay);
            }
        }

        public void Stop()
        {
            lock (_timer)
            {
                _running = false;
                _timer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
            }
        }

        protected virtual Uri GetRequestUri() => Uri;

        protected virtual async Task<T> GetAsync(Uri uri)
        {
            using (var http = HttpClientFactory.Create(Timeout))
            using (var response = await http.GetAsync(uri).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                using (var stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                {
                    return _converter.Convert(stream);
                }
            }
        }

        /// <summary>Hands the result on; the monitors of a process call their subscribers one at a time.</summary>
        protected void Publish(Uri uri, T value)
        {
            Action<Uri, T>[] dest;
            lock (_subscribers) dest = _subscribers.ToArray();
            lock (Callbacks)
            {
                foreach (var callback in dest)
                {
                    try { callback(uri, value); }
                    catch (Exception err) { this.LogWarn(err); }
                }
            }
        }

        private static readonly object Callbacks = new object();

        private void Tick()
        {
            if (!_running) return;
            Uri uri = null;
            try
            {
                uri = GetRequestUri();
                if (uri == null) { Schedule(Interval); return; }
                var value = GetAsync(uri).GetAwaiter().GetResult();
                if (value == null) throw new InvalidDataException($"No content:{uri}");
                _failures = 0;
                Publish(uri, value);
                Schedule(Interval);
            }
            catch (Exception err)
            {
                this.LogWarn($"{uri}\t{err.Message}");
                Schedule(++_failures <= RetryCount ? RetryInterval : Interval);
                if (_failures > RetryCount) _failures = 0;
            }
        }

        private void Schedule(TimeSpan delay)
        {
            lock (_timer)
            {
                if (!_running) return;
                var ms = (long)Math.Max(0, Math.Min(delay.TotalMilliseconds, int.MaxValue - 1));
                _timer.Change(ms, System.Threading.Timeout.Infinite);
            }
        }

        private readonly ContentConverterBase<T> _converter;
        private readonly Timer _timer;
        private readonly List<Action<Uri, T>> _subscribers = new List<Action<Uri, T>>();
        private int _failures;
        private bool _running;
    }
}
